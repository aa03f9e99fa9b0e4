/*
 * Loads the scene numbered by MyGameConstants.sceneToLoad in the background, then switches to it
 * after a fixed seven seconds.
 */
using System.Collections;
using UnityEngine;

public class LaunchScene : MonoBehaviour
{
    private AsyncOperation async;

    private void Start()
    {
        StartCoroutine(LoadSceneRequest());
    }

    private IEnumerator LoadSceneRequest()
    {
        async = Application.LoadLevelAsync(MyGameConstants.sceneToLoad);
        // While this is false, loading stops short of switching scenes until LoadScene sets it to
        // true.
        async.allowSceneActivation = false;
        yield return new WaitForSeconds(7f);
        LoadScene();
    }

    private void LoadScene()
    {
        async.allowSceneActivation = true;
    }
}
