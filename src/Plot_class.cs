/*
 * Fires the MT plot once on each day where day % 7 == 1, for example days 1, 8 and 15; isExam
 * works as a latch that is cleared on other days. The plot's callback calls Active, which opens
 * and initializes the school report panel.
 */
using UnityEngine;

public class Plot_class : MonoBehaviour
{
    public static Plot_class Instance;
    public GameObject MTGO;
    private bool isExam;

    void Start()
    {
        Instance = this;
    }

    void Update()
    {
        if (WorldTimer.WorldDate.day % 7 == 1 && !isExam)
        {
            isExam = true;
            PlotManager.Instance.ActivePlot("MT");
        }
        else if (WorldTimer.WorldDate.day % 7 != 1 && isExam)
        {
            isExam = false;
        }
    }

    public void Active()
    {
        MTGO = GameObject.Find("UI").transform.Find("Panel_schoolReport").gameObject;
        MTGO.SetActive(true);
        MTGO.GetComponent<SchoolReport>().Init();
    }
}
