/*
 * Gives feedback for a door that stays shut: pressing E inside the trigger plays the AudioSource
 * and toggles IsOpen, but both coroutines rotate by zero degrees, so the object never moves.
 * Trigger enter and exit events set CanOpen, and Update checks it with IsOpen to choose Opening or
 * Closing.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Rookdeur_acces_denied : MonoBehaviour
{
    public bool IsOpen;
    public bool CanOpen;
    public float Volume;
    public Rookdeur_acces_denied()
    {
        Volume = 0.5F;
    }
    // Use this for initialization
    public virtual void Start()
    {
        GetComponent<AudioSource>().volume = Volume;
    }
    // Update is called once per frame
    public virtual void Update()
    {
        if (Input.GetKeyUp(KeyCode.E) && IsOpen == false && CanOpen == true)
        {
            StartCoroutine(Opening());
            IsOpen = true;
            // Because the door never moves, alternate presses still play the sound, once here and
            // once inside Closing.
            GetComponent<AudioSource>().Play();
        }
        else
        {
            if (Input.GetKeyUp(KeyCode.E) && IsOpen == true && CanOpen == true)
            {
                StartCoroutine(Closing());
                IsOpen = false;
            }
        }
    }
    public virtual IEnumerator Opening()
    {
        var i= 0;
        while (i<100){
            // Rotating by zero leaves the transform unchanged; the loop only keeps the coroutine
            // running for about a second.
            transform.Rotate(0f, 0f, 0f);
            yield return new WaitForSeconds(0.01F);
            ++i;}
    }
    public virtual IEnumerator Closing()
    {
        var i= 0;
        GetComponent<AudioSource>().Play();
        while (i<100){
            transform.Rotate(0f, 0f, 0f);
            yield return new WaitForSeconds(0.01F);
            ++i;}
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            CanOpen = true;
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            CanOpen = false;
        }
    }
    public virtual void Main()
    {
    }
}
