/*
 * Map panel that slides and scales in, marks the player's current scene, and slides out on
 * request. MapShow activates the panel, locks closing and starts the tweens; Update releases the
 * lock after canCloseTime. MapClose runs only when unlocked and ends in ClosePanel, which parks
 * the map image and deactivates the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapControl : MonoBehaviour
{
    /// <summary>
    /// Each index is the marker for the named scene; UpdatePlayerTransfrom depends on this order.
    /// </summary>
    [Tooltip("0=>ClassScene ; 1=>BuildingSiteScene ; 2=>CommercialStreetScene ; 3=>GymScene ; 4=>HomeScene ; 5=>LibraryInsideScene ; 6=>LibraryOutSideScene ; 7=>HousingEstateScene ; 8=>SchoolScene")]
    public GameObject[] MapPoints;
  

    private Image mapImage;
    private float time = 0.6f;
    public float timer;
    private float canCloseTime = 0.2f;
    public bool isCanClose = true;
    void Awake()
    {
        // The map image must be a direct child named "Map".
        mapImage = transform.Find("Map").GetComponent<Image>();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Closing is blocked for 0.2s after MapShow: the flag flips on the first frame after timer
        // passes 0.2, and timer is reset for the next show.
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
    public void MapShow()
    {
        this.gameObject.SetActive(true);
        isCanClose = false;
        UpdatePlayerTransfrom();
        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(0, -50, 0));
        args.Add("time", time);
        args.Add("islocal", true);
        // Moves to (0,-50,0) and scales to 1 over 0.6s; the 0.2s lock is shorter, so a close can
        // start mid-tween.
        iTween.MoveTo(mapImage.gameObject, args);

        iTween.ScaleTo(mapImage.gameObject, new Vector3(1, 1, 1), time);
    }
    public void MapClose()
    {
        if (isCanClose)
        {
            Hashtable args = new Hashtable();
            args.Add("position", new Vector3(0, -800, 0));
            args.Add("time", time);
            args.Add("islocal", true);
            args.Add("onComplete", "ClosePanel");
            args.Add("onCompleteTarget", this.gameObject);
            iTween.MoveTo(mapImage.gameObject, args);
            // Slides to (0,-800,0) and shrinks to 0.8 over 0.6s before ClosePanel runs.
            iTween.ScaleTo(mapImage.gameObject, new Vector3(0.800f, 0.8f, 1), time);
        }
        
    }
    private void ClosePanel()
    {
       // Parks the map at y = -600 so the next show tweens up from there.
       mapImage.transform.localPosition = new Vector3(0, -600, 0);
        this.gameObject.SetActive(false);
    }
    
    private void UpdatePlayerTransfrom()
    {
        string curSceneName = SceneManager.GetActiveScene().name;


        int index = -1;

        // Maps the active scene name to a marker index; GymScene and GymOutside both use 3, and
        // HomeScene gives 4 so only MapPoints[4] is shown.
        switch (curSceneName)
        {
            case "ClassScene":
                index = 0;
                break;
            case "BuildingSiteScene":
                index = 1;
                break;
            case "CommercialStreetScene":
                index = 2;
                break;
            case "GymScene":
                index = 3;
                break;
            case "GymOutside":
                index = 3;
                break;
            case "HomeScene":
                index = 4;
                break;
            case "LibraryInsideScene":
                index = 5;
                break;
            case "LibraryOutSideScene":
                index = 6;
                break;
            case "HousingEstateScene":
                index = 7;
                break;
            case "SchoolScene":
                index = 8;
                break;
        }
        // An unlisted scene leaves index at -1, and every marker keeps its current state.
        if (index != -1)
        {            
            for (int i = 0; i < MapPoints.Length; i++)
            {
                if (i == index)
                {
                    MapPoints[i].SetActive(true);
                }
                else
                {
                    MapPoints[i].SetActive(false);
                }
            }
        }
      
    }
}
