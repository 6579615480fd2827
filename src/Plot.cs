/*
 * Represents one story event with a type, a status, a callback and the plots it depends on.
 * ActivePlot runs the callback only when every dependency has the status Over, and it reports
 * whether the callback ran. It does not change its own status; PlotManager does that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Plot
{
    public string name;
    public PlotType pt;
    public string description;
    public PlotStatusType pst;
    public System.Action call_back;
    public List<Plot> dependencies = new List<Plot>();
   
    public Plot(string name, PlotType pt, string description, PlotStatusType pst, System.Action call_back)
    {
        this.name = name;
        this.pt = pt;
        this.description = description;
        this.pst = pst;
        this.call_back = call_back;
    }

    public void AddDependency(Plot dependency)
    {
        dependencies.Add(dependency);
    }

    public bool ActivePlot()
    {
        if(!dependencies.Exists(x=>x.pst!=PlotStatusType.Over))
        {
            call_back.Invoke();
            return true;
        }
        return false;
    }
}
