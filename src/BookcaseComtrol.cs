/*
 * Shows or hides one of three bookcase sprites by index; Instance points at whichever component
 * ran Awake last.
 */
using UnityEngine;

public class BookcaseComtrol : MonoBehaviour
{
    public static BookcaseComtrol Instance;

    public GameObject[] bookcase;



    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Only indices 0, 1 and 2 do anything, and any other value is silently ignored; each used
    /// index needs a matching entry in the bookcase array.
    /// </summary>
    public void open(int value)
    {
        if (value == 0)
        {
            bookcase[0].GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (value == 1)
        {
            bookcase[1].GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (value == 2)
        {
            bookcase[2].GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    public void close(int value)
    {
        if (value == 0)
        {
            bookcase[0].GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (value == 1)
        {
            bookcase[1].GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (value == 2)
        {
            bookcase[2].GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
