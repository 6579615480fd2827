/*
 * Phone UI whose screens live in phonePanel: index 0 is shown first, index 1 is reached from it,
 * and indexes 2 to 6 are reached from index 1. Show opens the phone with a slide and scale and
 * locks closing for canCloseTime; Update releases the lock; Close slides it away, and ClosePanel
 * resets the screens and transform before deactivating. Start calls Show, so the phone opens as
 * soon as the component starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PhoneControl : MonoBehaviour
{
    private Image phoneImage;
    private float time = 0.6f;
    private float timer;
    private bool isCanClose = true;
    private float canCloseTime = 0.2f;
    public GameObject[] phonePanel;
    void Awake()
    {
        // The phone image must be a direct child named "Phone".
        phoneImage = transform.Find("Phone").GetComponent<Image>();
    }
    // Use this for initialization
    void Start()
    {
        Show();
    }

    // Update is called once per frame
    void Update()
    {
        // Same close lock as the map: the flag clears on the first frame after timer passes 0.2s.
        if (!isCanClose)
        {
            if (timer <= canCloseTime)
            {
                timer += Time.deltaTime;
            }
            else
            {
                isCanClose = true;
                timer = 0;
            }
        }
    }
    public void Show()
    {
        transform.gameObject.SetActive(true);
        isCanClose = false;
        // Hides every screen and shows only index 0, so the phone always opens on its first
        // screen.
        for (int i = 0; i < phonePanel.Length; i++)
        {
            phonePanel[i].SetActive(false);
        }
        phonePanel[0].SetActive(true);
        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(0, -70f,0));
        args.Add("time", time);
        args.Add("islocal", true);
        // Slides to (0,-70,0) and scales to 1 over 0.6s.
        iTween.MoveTo(phoneImage.gameObject, args);
   
        iTween.ScaleTo(phoneImage.gameObject, new Vector3(1, 1, 1), time);

    }
    public void Close()
    {
        if (isCanClose)
        {
            Hashtable args = new Hashtable();
            args.Add("position", new Vector3(0, -800f, 0));
            args.Add("time", time);
            args.Add("islocal", true);

            args.Add("onComplete", "ClosePanel");
            args.Add("onCompleteTarget", this.gameObject);
            iTween.MoveTo(phoneImage.gameObject, args);

            // Shrinks to 0.6 while sliding to -800; ClosePanel then sets those same values
            // exactly.
            iTween.ScaleTo(phoneImage.gameObject, new Vector3(0.6f, 0.6f, 1), time);
        }
    }

    private void ClosePanel()
    {
        // Restores screen 0 and the closed position and scale, so the next Show starts from a
        // known state.
        for (int i = 0; i < phonePanel.Length; i++)
        {
            phonePanel[i].SetActive(false);
        }
        phonePanel[0].SetActive(true);
        phoneImage.transform.localPosition = new Vector3(0, -800, 0);
        phoneImage.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        this.gameObject.SetActive(false);
    }
    public void OpenButton()
    {
        // Acts only from screen 0, otherwise the click does nothing; the buttons below need
        // phonePanel to hold at least seven entries.
        if (phonePanel[0].activeSelf == true)
        {
            for (int i = 0; i < phonePanel.Length; i++)
            {
                phonePanel[i].SetActive(false);
            }
            phonePanel[1].SetActive(true);
        }
    }
    public void CallButton()
    {
        // Call, Note, Health, Setting and Study share this check and open their screen only while
        // screen 1 is showing.
        if (phonePanel[1].activeSelf == true)
        {
            for (int i = 0; i < phonePanel.Length; i++)
            {
                phonePanel[i].SetActive(false);
            }
            phonePanel[2].SetActive(true);
        }
    }
    public void NoteButton()
    {
        if (phonePanel[1].activeSelf == true)
        {
            for (int i = 0; i < phonePanel.Length; i++)
            {
                phonePanel[i].SetActive(false);
            }
            phonePanel[3].SetActive(true);
        }
    }
    public void HealthButton()
    {
        if (phonePanel[1].activeSelf == true)
        {
            for (int i = 0; i < phonePanel.Length; i++)
            {
                phonePanel[i].SetActive(false);
            }
            phonePanel[4].SetActive(true);
            // The health screen is initialised only after it has been activated.
            phonePanel[4].GetComponent<PhoneHealth>().init();
        }
    }
    public void SettingButton()
    {
        if (phonePanel[1].activeSelf == true)
        {
            for (int i = 0; i < phonePanel.Length; i++)
            {
                phonePanel[i].SetActive(false);
            }
            phonePanel[5].SetActive(true);

        }
    }
    public void StudyButton()
    {
        if (phonePanel[1].activeSelf == true)
        {
            for (int i = 0; i < phonePanel.Length; i++)
            {
                phonePanel[i].SetActive(false);
            }
            phonePanel[6].SetActive(true);
        }
    }
}
