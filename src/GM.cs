/*
 * An empty component with no behaviour of its own.
 */
using UnityEngine;

public class GM : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {

    }
}
