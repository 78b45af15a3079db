/*
 * Shows the news list in a window that slides up from y -1000. Show starts with an empty list,
 * builds cells from it and, only when a window manager hosts it, asks the server for news. Each
 * response replaces the list and rebuilds the cells. Selecting an item requests its detail and
 * opens a detail window picked by news type, and closing that window fetches the list again. The
 * static selectedNewsType records the type of the last opened item and is cleared by the back
 * button.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// 新着情報画面コントローラ
public class NewsSceneController : AbstractWindowController {
    public GameObject container;
    public NewsListController listController;
    public UIScrollView scroll;

    /// <summary>
    /// Replaced as a whole by each response; the adapter is pointed at the new list.
    /// </summary>
    private List<NewsData> list;
    private AbstractListAdapter adapter;
    public static NewsType selectedNewsType;

    private void Awake() {
        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
    }

    public override void Show() {
        gameObject.SetActive(true);
        
        list = new List<NewsData>();
        if (windowManager != null) {
            RequestInformation();
        }

        this.adapter = new ConcreteListAdapter();
        this.adapter.controller = this.listController;
        this.adapter.list = this.list;
        this.listController.CreateCells(this.adapter, new Action<GameObject>(Hook));
        this.scroll.ResetPosition();
        
        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
        iTween.MoveTo(container, iTween.Hash(
            "y", 0f,
            "time", 0.38f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnShowComplete",
            "easetype", iTween.EaseType.easeOutQuart
        ));
        BackKeyManager.Push(delegate {
            OnClickBackBtn();
        });
    }

    /// <summary>
    /// Stretches each cell to the scroll view's width: left anchor at relative 0, right at relative
    /// 1, no pixel offset, and anchors update once at start.
    /// </summary>
    private void Hook(GameObject cell) {
        UIRect rect = cell.GetComponent<UIRect>();
        rect.updateAnchors = UIRect.AnchorUpdate.OnStart;
        rect.leftAnchor.Set(scroll.transform, 0f, 0f);
        rect.rightAnchor.Set(scroll.transform, 1f, 0f);
    }

    /// <summary>
    /// Does nothing without a window manager; a failed response or a null newsData opens nothing.
    /// </summary>
    public void OnSelectedData(long newsDataId) {
        if (windowManager != null) {
            InformationDetailRequest request = new InformationDetailRequest(newsDataId, delegate(AbstractRequest.Response response) {
                if (response.IsOk) {
                    NewsData newsData = ((InformationDetailRequest)response.request).newsData;
                    if (newsData != null) {
                        OpenNewsDetailScene(newsData);
                    }
                }
            });
            //ベーシック通信
            request.Load(true);
        }
    }

    private void OpenNewsDetailScene(NewsData newsData) {
        // Set before the switch, so even a friend request records its type before this window
        // closes.
        selectedNewsType = newsData.type;

        // Window scene name for each message type
        string sceneName = "1501_1_NewsDetailWindowScene";
        switch (newsData.type) {
            case NewsType.LOGIN_BONUS:
            case NewsType.CONSEQUTIVE_LOGIN_BONUS:
                    sceneName = "1501_2_LoginBonusWindowScene";
                break;
            case NewsType.MESSAGE:
                // The friend message window reads the sender from these static fields, so they are
                // filled before it opens.
                FriendMessageWindowSceneController.friendUserId = newsData.senderUserId;
                FriendMessageWindowSceneController.friendNickName = newsData.senderUserName;
                FriendMessageWindowSceneController.friendPhotoUrl = newsData.senderUserPhotoUrl;
                sceneName = "1702_9_FriendMessageWindowScene";
                break;
            // No detail window for this type; this news window closes instead, with
            // selectedNewsType already FRIEND_REQUEST.
            case NewsType.FRIEND_REQUEST:
                if (windowManager != null) {
                    windowManager.CloseWindowScene();
                }
                return;
            case NewsType.SATOGO_GET:
                sceneName = "1501_7_SatogoGetWindowScene";
                break;
        }

        // The detail window gets its own manager; its close callback reloads the news list.
        WindowManager detailWindowManager = WindowManager.Create();
        detailWindowManager.selectedData = newsData;
        detailWindowManager.OpenWindowScene(sceneName, delegate() {
            RequestInformation();
        });
    }

    public override void Hide() {
        BackKeyManager.Pop();
        iTween.MoveTo(container, iTween.Hash(
            "y", -1000f,
            "time", 0.36f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnHideComplete",
            "easetype", iTween.EaseType.easeInQuart
        ));
    }

    public void OnHideComplete() {
        windowManager.OnCompleteCloseWindowScene();
        windowManager = null;
        container = null;
    }

    public void OnClickBackBtn() {
        // Clears the type so a later reader does not see the last opened item.
        selectedNewsType = default(NewsType);
        if (windowManager != null) {
            windowManager.CloseWindowScene();
        }
    }

    private void RequestInformation() {
        InformationRequest request = new InformationRequest(delegate(AbstractRequest.Response response) {
            if (response.IsOk) {
                List<NewsData> newsData = ((InformationRequest)response.request).newsData;
                this.list = newsData;
                this.adapter.list = this.list;
                // Old cells are cleared before the new ones are built, and the scroll returns to
                // its start.
                this.listController.Clear();
                this.listController.CreateCells(this.adapter, new Action<GameObject>(this.Hook));
                this.scroll.ResetPosition();
            }
        });
        //ベーシック通信
        request.Load(true);
    }
}
