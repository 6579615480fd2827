/*
 * While K is held, every frame logs "plot" and asks PlotManager to activate the plot named "hi".
 */
using UnityEngine;

public class Test : MonoBehaviour {
	
    
	void Start () {
		
	}
	
    // Update is called once per frame
	void Update () {
        if(Input.GetKey(KeyCode.K))
        {
            Debug.Log("plot");
            PlotManager.Instance.ActivePlot("hi");
        }
	}
}
