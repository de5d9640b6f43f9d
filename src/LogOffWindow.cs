/*
 * Logs the player out by clearing user info, events and all saved PlayerPrefs while the Loading
 * scene loads in the background, then lets that scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogOffWindow : BaseUI {

    AsyncOperation asyncOperation;

    public void logOff()
    {
        StartCoroutine(loadScene());
    }

    private IEnumerator loadScene()
    {
        asyncOperation = SceneManager.LoadSceneAsync("Loading");
        // Activation is held so the scene cannot switch in before the saved data is wiped.
        asyncOperation.allowSceneActivation = false;
        //开局烧脑游戏数据清空
		BraleTecUseInfo.ClearUserInfo ();
        GameEventConter.Instance.Clear();
        yield return new WaitForSeconds(0.1f);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        // While activation is held, Unity stops load progress at 0.9, so this waits for that point
        // instead of for isDone.
        while (!asyncOperation.isDone && asyncOperation.progress < 0.9f)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);

        asyncOperation.allowSceneActivation = true;
    }


    protected override void OnShow(params object[] param)
    {

    }

    protected override void OnHide()
    {

    }

    protected override void OnInit()
    {

    }

    protected override void OnAwake()
    {

    }

    protected override void OnDestroy()
    {

    }
}
