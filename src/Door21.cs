/*
 * Turns this object -90 degrees about its local Y axis to open it and +90 to close it. Each turn
 * happens when E is released while a Player-tagged collider is in its trigger. The attached
 * AudioSource plays on each swing, and CanOpen is driven only by the trigger callbacks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Door21 : MonoBehaviour
{
    public bool IsOpen = false;
    public bool CanOpen = false;

    public float Volume = 0.5f;

    public void Start()
    {
        GetComponent<AudioSource>().volume = Volume;
    }
    public void Update()
    {
        // IsOpen flips at once. A release during a swing starts the reverse coroutine alongside
        // the first; their steps cancel, and the door ends at its starting angle.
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
            transform.Rotate(0, -0.9f, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }
    public IEnumerator Closing()
    {
        GetComponent<AudioSource>().Play();
        for (int i = 0; i < 100; i++)
        {
            transform.Rotate(0, 0.9f, 0);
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
