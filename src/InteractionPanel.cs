/*
 * Interaction panel that loops a bounce animation over its images while the player uses a desk,
 * treadmill or bookcase. init shows the panel, disables the matching control, loads the matching
 * sprites and starts the current image's tween. NextMove and NextImageMove chain through iTween
 * callbacks and re-enter init with the next index, wrapping to 0, so the cycle keeps running until
 * ExitPanel hides the panel and reopens the control. A static instance field is set in Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InteractionPanel : MonoBehaviour
{
    public static InteractionPanel _instance;

    void Awake()
    {
        _instance = this;
    }

    public Image[] imageArray;
    public Sprite[] studySpriteArray;
    public Sprite[] GymSpriteArray;
    public Button EndButton;


    private int imageCount;
    private int nowImage;
    private InteractionList interaction = InteractionList.Gym;
    private float time = 0.2f;

    private int bookcaseID;

    public void init(InteractionList interaction)
    {

        gameObject.SetActive(true);
        // Removing before adding keeps a single ExitPanel listener from init, which is re-entered
        // on every cycle.
        EndButton.onClick.RemoveListener(ExitPanel);
        EndButton.onClick.AddListener(ExitPanel);
        this.interaction = interaction;
        imageCount =imageArray.Length;
        
        switch (interaction)
        {
            case InteractionList.study:
                DeskControl.Instance.close();
                // Study and library both copy studySpriteArray; each sprite array must be no
                // longer than imageArray.
                for (int i = 0; i < studySpriteArray.Length; i++)
                {
                    imageArray[i].sprite = studySpriteArray[i];
                }
                break;
            case InteractionList.Gym:
                treadmillControl.Instance.close();
                for (int i = 0; i < GymSpriteArray.Length; i++)
                {
                    imageArray[i].sprite = GymSpriteArray[i];
                }
                break;
            // bookcaseID must be set through initBookcaseID first, or the field's default 0 is
            // passed to close.
            case InteractionList.library:
                Debug.Log("bookcaseID2: "+bookcaseID);
                BookcaseComtrol.Instance.close(bookcaseID);
                for (int i = 0; i < studySpriteArray.Length; i++)
                {
                    imageArray[i].sprite = studySpriteArray[i];
                }
                break;
        }


        Hashtable args = new Hashtable();
        // First half of the bounce moves the current image to y = -50 over 0.2s, keeping its x and
        // z.
        args.Add("position", new Vector3(imageArray[nowImage].transform.localPosition.x, -50f, imageArray[nowImage].transform.localPosition.z));
        args.Add("time", time);
        args.Add("islocal", true);
        args.Add("onComplete", "NextMove");
        args.Add("onCompleteTarget", this.gameObject);
        iTween.MoveTo(imageArray[nowImage].gameObject, args);

    }
    void NextMove()
    {
        Hashtable args = new Hashtable();
        // Second half settles the image at y = -65, then hands off to the next image.
        args.Add("position", new Vector3(imageArray[nowImage].transform.localPosition.x, -65f, imageArray[nowImage].transform.localPosition.z));
        args.Add("time", time);
        args.Add("islocal", true);
        args.Add("onComplete", "NextImageMove");
        args.Add("onCompleteTarget", this.gameObject);
        iTween.MoveTo(imageArray[nowImage].gameObject, args);
    }
     void NextImageMove()
    {
        // With three images nowImage goes 0, 1, 2, then back to 0, and each step calls init again,
        // which also repeats the close call and the sprite copy.
        nowImage++;
        if (nowImage < imageCount)
        {
            init(interaction);
        }
        else
        {
            nowImage = 0;
            init(interaction);
        }
    }
    

    public void ExitPanel()
    {
        // Resets the player's animator to state 0 before hiding the panel and reopening the
        // control chosen by the stored interaction.
        Player._instance.changeAnimator(0);
        EndButton.onClick.RemoveAllListeners();
        gameObject.SetActive(false);
        switch (interaction)
        {
            case InteractionList.study:
                DeskControl.Instance.open();
                break;
            case InteractionList.Gym:
                 treadmillControl.Instance.open();
                break;
            case InteractionList.library:
                 BookcaseComtrol.Instance.open(bookcaseID);
                break;
        }
    }
    public void initBookcaseID(int value)
    {
        bookcaseID = value;
    }
}
