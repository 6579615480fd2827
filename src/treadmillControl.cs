/*
 * Shows or hides the treadmill sprite through its SpriteRenderer; each Awake overwrites the static
 * Instance, so the last one awakened wins.
 */
using UnityEngine;

public class treadmillControl : MonoBehaviour
{
    public static treadmillControl Instance;

    public GameObject treadmill;
    private void Awake()
    {
        Instance = this;
    }

    public void open()
    {
        treadmill.GetComponent<SpriteRenderer>().enabled = true;
    }

    public void close()
    {
        treadmill.GetComponent<SpriteRenderer>().enabled = false;
    }
}
