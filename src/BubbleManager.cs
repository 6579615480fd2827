/*
 * Drives a row of bubble images that drop into view one after another and rise back out, with the
 * image at index 2 acting as the button that fires the triggering object's click handler. Start
 * caches each image's rest position and sets the static instance. Show resets any bubbles still
 * out, sets the last image's sprite, wires the button and staggers the drop coroutines. Close
 * unwires the button and staggers the rise tweens, whose completion callbacks hide each image and
 * clear isShow once the last index finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 气泡管理
/// </summary>
public class BubbleManager : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        _instance = this;
        // Rest positions are cached so Show can snap bubbles back before a new drop, because each
        // tween moves relative to the current position.
        bubblePos = new Vector3[bubbleImage.Length];
        for (int i = 0; i < bubbleImage.Length; i++)
        {
            bubblePos[i] = bubbleImage[i].transform.localPosition;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public static BubbleManager _instance;
   
    public Sprite[] bubbleSprite;
    public Image[] bubbleImage;
    private GameObject triggerGo;
    private bool isShow = false;
    private float showTime = 0.2f;
    private Vector3[] bubblePos;
    public void Show(BubbleType type,GameObject go=null)
    {
        // A Show that arrives while bubbles are out first clears the old listener, then returns
        // every image to its cached position and hides it, so the new drop starts from the same
        // place and the button holds only the new listener.
        if (isShow)
        {
            bubbleImage[2].GetComponent<Button>().onClick.RemoveAllListeners();
            for (int i = 0; i < bubbleImage.Length; i++)
            {
                bubbleImage[i].transform.localPosition = bubblePos[i];
                bubbleImage[i].gameObject.SetActive(false);
            }
            
        }
        isShow = true;
        // With a null go the bubbles still animate but keep the previous sprite and get no click
        // listener. SolidDoor and Bus use sprite 0, Interactive uses sprite 1, and Road changes
        // nothing.
        if (go !=null)
        {
            if (type == BubbleType.SolidDoor)
            {
                bubbleImage[bubbleImage.Length-1].sprite = bubbleSprite[0];
                triggerGo = go;
                bubbleImage[2].GetComponent<Button>().onClick.AddListener(OnClick);
            }
            else if (type == BubbleType.Bus)
            {
                bubbleImage[bubbleImage.Length - 1].sprite = bubbleSprite[0];
                triggerGo = go;
                bubbleImage[2].GetComponent<Button>().onClick.AddListener(OnClick);
            }
            else if (type == BubbleType.Road)
            {

            }
            else if (type == BubbleType.Interactive)
            {
                bubbleImage[bubbleImage.Length - 1].sprite = bubbleSprite[1];
                triggerGo = go;
                bubbleImage[2].GetComponent<Button>().onClick.AddListener(OnClick);
            }
        }
        for (int i = 0; i < bubbleImage.Length; i++)
        {
            // Delay is i*0.2-0.07 seconds: index 0 gets -0.07, index 1 gets 0.13 and index 2 gets
            // 0.33, so each bubble starts 0.2s after the one before.
            StartCoroutine(BubbleAnim(bubbleImage[i].gameObject, i * showTime - 0.07f));
        }
    }
    IEnumerator BubbleAnim(GameObject go, float waitTime)
    { 
        yield return new WaitForSeconds(waitTime);
        go.SetActive(true);
        Hashtable args = new Hashtable();
        // Moves the bubble 1000 local units down over showTime, starting from wherever it
        // currently sits.
        args.Add("position", new Vector3(go.transform.localPosition.x, go.transform.localPosition.y - 1000f, go.transform.localPosition.z));
        args.Add("time", showTime);
        args.Add("islocal", true);
        iTween.MoveTo(go, args);
    }
    public void Close()
    {
        Bub._instance.playBubByCall(702);
        Bub._instance.playBubByCall(801);
        bubbleImage[2].GetComponent<Button>().onClick.RemoveAllListeners();
        // The loop runs from the last index down, but delays still come from i, so index 0 still
        // rises first and the last index finishes last.
        for (int i = bubbleImage.Length-1; i >= 0; i--)
        {
            StartCoroutine(BubbleDisappearAnim(bubbleImage[i].gameObject, i * showTime - 0.07f,i));
        }
        
    }
    IEnumerator BubbleDisappearAnim(GameObject go, float waitTime,int i)
    {
        yield return new WaitForSeconds(waitTime);
        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 1000f, go.transform.localPosition.z));
        args.Add("time", showTime);
        args.Add("islocal", true);
        // When the 1000-unit move back up ends, iTween calls AnimationEnd on this object with the
        // bubble's index.
        args.Add("onComplete", "AnimationEnd");
        args.Add("oncompleteparams", i);
        args.Add("onCompleteTarget", this.gameObject);
        iTween.MoveTo(go, args);
    }
    private void AnimationEnd(int i)
    {
        // Only the last index clears isShow, since its delay is the longest and it ends after all
        // the others.
        if (i == bubbleImage.Length - 1)
        {
            isShow = false;
        }
        bubbleImage[i].gameObject.SetActive(false);
    }
    void OnClick()
    {
        // Calls the stored object's GameObjectsBase.OnClick before closing, so triggerGo must
        // carry that component.
        triggerGo.GetComponent<GameObjectsBase>().OnClick();
        Close();
    }
}
