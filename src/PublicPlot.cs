/*
 * Keeps a single PublicPlot across scene loads: the first instance persists, and any later
 * duplicate destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

internal class PublicPlot : MonoBehaviour
{
    public static PublicPlot Instance;
    public Text text;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(transform.gameObject);
        }
    }
    public void xxx()
    {

    }

}
