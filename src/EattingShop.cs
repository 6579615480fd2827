/*
 * Clicking this object opens the shop panel through OpenShop's shared instance.
 */
using UnityEngine;

public class EattingShop : Interactive
{
    public override void OnClick()
    {
        OpenShop.Instance.openShop();
    }
}
