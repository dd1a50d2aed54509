/*
 * Plays the sound and the "Garage deur Open" animator state when a Player-tagged collider enters
 * the trigger, and stops the sound when any other collider enters.
 */
using UnityEngine;
[System.Serializable]
public class garagedeursound : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider otherObj)
    {
        if (otherObj.tag == "Player"){
            GetComponent<AudioSource>().Play();
            GetComponent<Animator>().Play("Garage deur Open");
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
    }
    public virtual void Main()
    {
    }
}
