/*
 * Turns a door a quarter turn about its local Y axis when the player presses E inside its trigger,
 * and turns it back on the next press. Trigger events set CanOpen, Update checks it with IsOpen to
 * pick a coroutine, and the same AudioSource plays on opening and closing.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Door4 : MonoBehaviour
{
    public bool IsOpen;
    public bool CanOpen;
    public float Volume;
    public Door4()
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
            // IsOpen changes at once, so the next E press starts Closing even if this swing is
            // still running.
            IsOpen = true;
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
        // 100 steps of 0.9 degrees make 90 degrees; each waits at least 0.01 seconds, so the turn
        // lasts about a second or more.
        while (i<100){
            transform.Rotate(0f, 0.9F, 0f);
            yield return new WaitForSeconds(0.01F);
            ++i;}
    }
    public virtual IEnumerator Closing()
    {
        var i= 0;
        GetComponent<AudioSource>().Play();
        while (i<100){
            transform.Rotate(0f, -0.9F, 0f);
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
