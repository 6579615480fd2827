/*
 * Registers named plots, tracks their status and saves that status to a file. Start builds the
 * fixed plot list, overwrites statuses from the saved file, and then saves right away, so the file
 * matches the dictionary after startup. ActivePlot runs a plot's callback through Plot.ActivePlot
 * when the plot is not Over and its dependencies are. It then marks the plot Active, or Unused if
 * the callback did not run.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlotManager : MonoBehaviour
{
    public static PlotManager Instance;

    public Dictionary<string, Plot> Plot_dic = new Dictionary<string, Plot>();

    private string PlotPath = "PlotStatus";
    void Awake()
    {
        // Only the first instance is stored in Instance; any later instance stays alive but cannot
        // be reached through it.
        if (Instance==null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        LoadPlot();
        SavePlot();
    }

    void Update()
    {
        
    }

    //激活剧情
    public bool ActivePlot(string name)
    {
        Plot p;
        Plot_dic.TryGetValue(name, out p);
        // ActivePlot does not run an Over plot again. This check uses the plot's stored status,
        // while Plot.ActivePlot checks the statuses of its dependencies.
        if (p.pst != PlotStatusType.Over)
        {
            if (p.ActivePlot())
            {
            
                p.pst = PlotStatusType.Active;
                Plot_dic.Remove(name);
                Plot_dic.Add(name, p);
                return true;
            }
            else
            {
                p.pst = PlotStatusType.Unused;
                Plot_dic.Remove(name);
                Plot_dic.Add(name, p);
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    //创造剧情
    public void CreatePlot(string name, PlotType pt, string description, System.Action call_back, string[] dependencies = null)
    {
        Plot newPlot = new Plot(name, pt, description,PlotStatusType.Unused,call_back);
        Plot_dic.Add(name, newPlot);
        if(dependencies!= null)
        {
            foreach(string d in dependencies)
            {
                // Dependencies are looked up by name, so each one must be created before the plot
                // that names it.
                newPlot.AddDependency(Plot_dic[d]);
            }
        }
    }
    //删除剧情
    public void DeletePlot(string name)
    {
        Plot_dic.Remove(name);
    }

    //剧情持久化
    public void LoadPlot()
    {
        PlotList();

        string all = AndroidFileHelper.ReadFileOrCreat(PlotPath);

        // Each saved line has the form name,status. The status text is parsed back into the enum
        // and assigned to the plot that PlotList already created.
        if (all != string.Empty)
        {
            string[] line = all.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in line)
            {
                string[] field = s.Split(',');
                Plot_dic[field[0]].pst = (PlotStatusType)System.Enum.Parse(typeof(PlotStatusType), field[1]);
            }
        }
    }
    public void SavePlot()
    {
        string all = null;
        foreach(KeyValuePair<string,Plot> item in Plot_dic)
        {
            Plot p = item.Value;
            // Writes one name,status line per plot, for example MT,Active.
            all += p.name + "," + p.pst.ToString() + "\n";
        }
        AndroidFileHelper.WriteFile(PlotPath, all);
    }

    private void PlotList()
    {
        CreatePlot("MT", PlotType.Main, "MonthlyTest", () =>
        {
            Plot_class.Instance.Active(); }, null);
        CreatePlot("GetMoney", PlotType.Main, string.Empty, () =>
        {
            // Grants 1000 money scaled by GetMomeyPersent and truncated to an int, so a factor of
            // 2 gives 2000.
            GameManager.Instance.UpdateMoney((int)(1000*InteractionControl._instance.GetMomeyPersent));}, null);
    }
}
