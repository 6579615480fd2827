using UnityEngine;

public class Plot_Test : MonoBehaviour
{
    public Plot_Test()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
