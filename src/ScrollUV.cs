/*
 * Scrolls this object's main texture each frame by setting its offset to elapsed game time times a
 * separate speed for each axis.
 */
using UnityEngine;
[System.Serializable]
public class ScrollUV : MonoBehaviour
{
    public float scrollSpeed_X;
    public float scrollSpeed_Y;
    public ScrollUV()
    {
        scrollSpeed_X = 0.5F;
        scrollSpeed_Y = 0.5F;
    }
    public virtual void Update()
    {
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * scrollSpeed_X, Time.time * scrollSpeed_Y);
    }
    public virtual void Main()
    {
    }
}
