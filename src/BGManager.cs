/*
 * Loads the background scene additively and keeps a static reference to its BGSceneController.
 * Create spawns a temporary BGManager unless a controller is already stored; its Start runs
 * LoadBGScene, which waits for the load, polls for the scene's root object by name, stores the
 * controller and then destroys the temporary object.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 背景を表示するマネージャ
/// </summary>
public class BGManager : MonoBehaviour
{

    const string BG_SCENE_NAME = "0103_BGScene";

    private static BGManager instance;
    private static	BGSceneController bgSceneController;

    /// <summary>
    /// カメラの背後に目玉を表示する
    /// </summary>
    public static void Create()
    {
        if (bgSceneController != null)
        {//既にある
            return;
        }

        // This check stops a second loader while one is still loading, because bgSceneController
        // is set only when loading ends.
        if (instance == null)
        {
            instance = new GameObject("BGManager").AddComponent<BGManager>();
        }
    }

    public static BGSceneController GetBgSceneController
    {
        get { return bgSceneController; }
    }

    void Start()
    {
        StartCoroutine(LoadBGScene());
    }

    IEnumerator LoadBGScene()
    {
        AsyncOperation async;
        async = Application.LoadLevelAdditiveAsync(BG_SCENE_NAME);
        yield return async;

        GameObject go = null;

        // Find, activeがなかなか取れない時があるので、time-outで対応
        for (int ii = 0; ii < 100; ii++)
        {
            go = GameObject.Find(BG_SCENE_NAME);
            if (go != null)
            {
                break;
            }
            Debug.LogError("BGManager#LoadBGScene, cannot find [" + BG_SCENE_NAME + "]");
            yield return new WaitForSeconds(0.01f);
        }

        if (go == null)
        {
            Debug.LogError("Time-out! try again");
            // Loads the scene additively again and waits for that whole run to finish.
            yield return LoadBGScene();
        }
        else
        {
            bgSceneController = go.GetComponent<BGSceneController>();
            Destroy(this.gameObject);
        }
    }
}
