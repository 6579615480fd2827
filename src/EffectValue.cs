/*
 * Floating text that shows a string, rises 40 local units while scaling to 1 over 0.2s, and then
 * destroys itself 0.4s after the tween ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EffectValue : MonoBehaviour
{
    public Text text;
    Vector3 pos;
    bool isAnim = false;
    public void Show(string str)
    {
        text.text = str;
        if (!isAnim)
        {
            isAnim = true;
        }
        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 40, this.transform.localPosition.z));
        args.Add("time", 0.2f);
        args.Add("islocal", true);
        args.Add("onComplete", "AnimationEnd");
        args.Add("onCompleteTarget", this.gameObject);
        iTween.MoveTo(this.gameObject, args);
        iTween.ScaleTo(this.gameObject, new Vector3(1, 1, 1), 0.2f);
    }

    private void AnimationEnd()
    {
        if (isAnim)
        {
            isAnim = false;
            // isAnim is cleared here, so InitTextUpdateNum destroys the object unless a new Show
            // sets it again within the 0.4s wait.
            Invoke("InitTextUpdateNum", 0.4f);
        }
    }
    private void InitTextUpdateNum()
    {
        if (!isAnim)
        {
            Destroy(this.gameObject);
        }
    }
}
