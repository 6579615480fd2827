/*
 * Exposes the bag prefab's grids to BagControl and hides the error image once the map is unlocked.
 */
using UnityEngine;

public class BagItem : MonoBehaviour
{
    public GameObject[] bagGrids;
    public GameObject ErrorImage;
    private void Start()
    {
        if (InteractionControl._instance.isShowMap)
        {
            ErrorImage.SetActive(false);
        }
    }
}
