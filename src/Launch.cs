/*
 * Splash sequence: two seconds on the first logo, two on the second, then the scene at build index
 * 1 loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Launch : MonoBehaviour
{
    public GameObject Logo1GO;
    public GameObject Logo2GO;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        StartCoroutine(Next());
    }
    IEnumerator Next()
    {
        yield return new WaitForSeconds(2f);
        Logo1GO.SetActive(false);
        Logo2GO.SetActive(true);
        yield return new WaitForSeconds(2f);
        // Loads by build index, so the scene order in the build settings decides the target.
        SceneManager.LoadScene(1);
    }
}
