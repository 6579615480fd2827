/*
 * Toggles the desk sprite's visibility through its SpriteRenderer; Instance refers to the
 * component that ran Awake most recently.
 */
using UnityEngine;

public class DeskControl : MonoBehaviour
{
    public static DeskControl Instance;

    public GameObject desk;
    void Awake()
    {
        Instance = this;
    }

    public void open()
    {
        desk.GetComponent<SpriteRenderer>().enabled = true;
    }

    public void close()
    {
        desk.GetComponent<SpriteRenderer>().enabled = false;
    }
}
