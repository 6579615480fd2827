/*
 * Registers itself as the static Instance on Awake and activates the assigned shop object when
 * openShop is called.
 */
using UnityEngine;

public class OpenShop : MonoBehaviour
{
    public static OpenShop Instance;
   
    public GameObject shop;


    void Awake()
    {
        Instance = this;
    }

    public void openShop()
    {
        shop.gameObject.SetActive(true);
    }



}
