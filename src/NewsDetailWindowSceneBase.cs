/*
 * Base class for the news detail windows. The container starts 1000 units below its resting place.
 * Show activates the object, fills the UI from the window manager's selected NewsData through the
 * overridable SetUi, slides the container up over 0.1 seconds and registers the back key as OK.
 * Hide pops that back key handler and slides the container down. When the tween ends,
 * OnHideComplete reports to the window manager.
 */
using UnityEngine;

/// <summary>
/// お知らせウィンドウに対する処理
/// </summary>
public class NewsDetailWindowSceneBase : AbstractWindowController
{

    public GameObject container;

    
    #region Unity Method

    void Awake()
    {
        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
    }
    
    #endregion
    
    #region AbstractWindowScene Method

    public override void Show()
    {
        gameObject.SetActive(true);

        // With no manager or no selected data, SetUi is skipped and the labels keep whatever they
        // held.
        if (windowManager != null && windowManager.selectedData != null)
        {
            NewsData newsData = (NewsData)windowManager.selectedData;
            SetUi(newsData);
        }

        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
        iTween.MoveTo(container, iTween.Hash(
            "y", 0f,
            "time", 0.1f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnShowComplete",
            "easetype", iTween.EaseType.easeOutQuart
            ));
        
        // The back key behaves like the OK button. The matching Pop is in Hide.
        BackKeyManager.Push(() => OnClickOkBtn());
    }
    
    public override void Hide()
    {
        BackKeyManager.Pop();
        
        iTween.MoveTo(container, iTween.Hash(
            "y", -1000f,
            "time", 0.1f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnHideComplete",
            "easetype", iTween.EaseType.easeInQuart
            ));
    }

    public void OnHideComplete()
    {
        // This runs only from the hide tween's completion callback. Clearing windowManager
        // afterwards turns any later OK click into a no-op.
        windowManager.OnCompleteCloseWindowScene();
        windowManager = null;
        container = null;
    }
    
    #endregion
    
    #region Original Method

    public void OnClickOkBtn()
    {
        if (windowManager != null) windowManager.CloseWindowScene();
    }

    protected virtual void SetUi(NewsData newsData)
    {
        // Subclasses override this to fill their own labels. The base version only logs an error.
        Debug.LogError("SetUi not implemented");
    }
    
    #endregion
}
