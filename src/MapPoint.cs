/*
 * Makes a map marker bob: on Start it tweens 20 local units up over 0.2s and keeps moving back and
 * forth without end.
 */
using System.Collections;
using UnityEngine;

public class MapPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AnimControl();
    }
    private void AnimControl()
    {
        Vector3 vector = new Vector3(transform.localPosition.x, transform.localPosition.y + 20, transform.localPosition.z);

        Hashtable args = new Hashtable();
        args.Add("position", vector);
        args.Add("time", 0.2f);
        // pingPong reverses the move at each end instead of snapping back to the start.
        args.Add("looptype", iTween.LoopType.pingPong);
        args.Add("islocal", true);
        iTween.MoveTo(this.gameObject, args);
      
    }
}
