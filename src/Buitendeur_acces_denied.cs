/*
 * Plays the attached AudioSource and flips IsOpen each time E is released while a Player-tagged
 * collider is inside this object's trigger. The trigger callbacks set CanOpen, and Update checks
 * CanOpen and IsOpen before starting a coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Buitendeur_acces_denied : MonoBehaviour
{
    public bool IsOpen = false;
    public bool CanOpen = false;

    public float Volume = 0.5f;

    public void Start()
    {
        // Volume is copied into the AudioSource once, so later edits to Volume are not heard until
        // Start runs again.
        GetComponent<AudioSource>().volume = Volume;
    }
    public void Update()
    {
        if (Input.GetKeyUp(KeyCode.E) && IsOpen == false && CanOpen == true)
        {
            StartCoroutine(Opening());
            IsOpen = true;
            GetComponent<AudioSource>().Play();
        }
        else if (Input.GetKeyUp(KeyCode.E) && IsOpen == true && CanOpen == true)
        {
            StartCoroutine(Closing());
            IsOpen = false;
        }
    }

    public IEnumerator Opening()
    {
        for (int i = 0; i < 100; i++)
        {
            // A zero rotation leaves the angle unchanged, so the 100 waits of at least one frame
            // each only pass time.
            transform.Rotate(0, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }
    public IEnumerator Closing()
    {
        GetComponent<AudioSource>().Play();
        for (int i = 0; i < 100; i++)
        {
            transform.Rotate(0, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
            CanOpen = true;
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
            CanOpen = false;
    }
}
