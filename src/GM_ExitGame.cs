/*
 * Exit confirmation that survives scene loads. Escape or btQuit opens the popup with a scale
 * animation and then pauses the game; Escape again or btNo resumes and closes it, and btYes quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GM_ExitGame : MonoBehaviour {

    public GameObject boxExit, popupExit;

    // Use this for initialization
    void Start() {

        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(boxExit.activeSelf == false)
            {
                StartCoroutine(_showExit());
            } else
            {
                StartCoroutine(_hideExit());
            }
        }
    }

    public void btQuit()
    {
        StartCoroutine(_showExit());
    }

    public void btNo()
    {
        StartCoroutine(_hideExit());
    }

    public void btYes()
    {
        Application.Quit();
    }
    

    IEnumerator _showExit()
    {
        boxExit.SetActive(true);
        iTween.ScaleTo(popupExit, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "easetype", iTween.EaseType.easeInBounce));
        yield return new WaitForSeconds(0.2f);
        // WaitForSeconds runs on scaled time, so the pause comes after the wait; setting it first
        // would stall the coroutine here.
        Time.timeScale = 0;
    }

    IEnumerator _hideExit()
    {
        // Time is resumed before the wait for the same reason; otherwise the hide would never
        // finish while the game is paused.
        Time.timeScale = 1;
        iTween.ScaleTo(popupExit, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.2f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        boxExit.SetActive(false);
    }

    IEnumerator _exitGame()
    {
        yield return new WaitForSeconds(3);
        Debug.Log("ExitGame");
        Application.Quit();
    }
}
