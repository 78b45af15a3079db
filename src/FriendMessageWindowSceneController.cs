/*
 * Runs the chat window with one friend, whose id, nickname and photo URL are read from static
 * fields that must be set before the window opens. Show builds an empty message list and binds it
 * to the list controller through an adapter, then starts downloading both avatars and fetching the
 * message history. RequestMessage refills that same list with the server's messages, rebuilds
 * every cell and scrolls to the bottom. Sending a message posts it and, on success, clears the
 * input and fetches the history again. The inputBlocker object is switched on while a fetch or
 * send is pending and switched off by the fetch callback or a failed send.
 */
using System;
using UnityEngine;

public class FriendMessageWindowSceneController : AbstractWindowController {

// ---------------------------------------------------
//  const member
// ---------------------------------------------------

    private const int dummyCount = 10;
    private const int MESSAGE_MAX_COUNT = 10;

    // ---------------------------------------------------
    // instance member
    //

    public GameObject container;

    public MessageListController listController;
    public UIScrollView scroll;

    public UILabel nameLabel;
    public UILabel messageLabel;
    public BoxCollider messageCollider;
    public GameObject sendBtn;

    public GameObject inputBlocker;

    // ---------------------------------------------------
    // static member
    // 

    public static int friendUserId;
    public static string friendNickName;
    public static string friendPhotoUrl;

    private AbstractListAdapter adapter;
    private System.Collections.Generic.List<Message> list;

    /// <summary>
    /// One slot per UserType value, indexed by casting the enum, so SELF is slot 0 and FRIEND slot
    /// 1; a slot stays null until its download succeeds.
    /// </summary>
    private readonly Texture2D[] userTextures =
        new Texture2D[Enum.GetNames(typeof(MessageListCell.UserType)).Length];

    // ---------------------------------------------------
    // override
    // ---------------------------------------------------

    public override void Start() {
        // Hands an off-screen starting position of (-4000,-4000) to the base class.
        StartWithPosition( new Vector3(-4000,-4000,0) );
    }

    public override void Show() {

		// Without a window manager no history is fetched and the blocker is left as it is.
		if (windowManager != null) {
			RequestMessage();
            inputBlocker.SetActive(true);
        }

        nameLabel.text = friendNickName;

        // Clears textures from an earlier showing, so new cells don't pick up the previous
        // friend's photo before the new download finishes.
        for (int i = 0; i < userTextures.Length; i++) {
            userTextures[i] = null;
        }
        // Your own photo URL comes from the logged-in user's data and the friend's from the static
        // field; an empty URL skips loading and leaves that slot null.
        LoadUserTexture(MessageListCell.UserType.SELF, DataManager.Instance.myUserData.user.photo_url,
            OnUserTextureLoaded);
        LoadUserTexture(MessageListCell.UserType.FRIEND, friendPhotoUrl, OnUserTextureLoaded);

        // The adapter holds this list by reference, so RequestMessage can refill it and rebuild
        // the cells without making a new adapter.
        list = new System.Collections.Generic.List<Message>();
        adapter = new ConcreteListAdapter();
        adapter.controller = listController;
        adapter.list = list;

        // Cells read avatar textures back through SceneController in SetData, so it has to be set
        // before CreateCells.
        listController.SceneController = this;
        listController.CreateCells(adapter);

        ScrollToBottom();

        // Scales the container to full size over 0.5 s and then calls OnShowComplete on this
        // object.
        iTween.ScaleTo (container, iTween.Hash(
                "x", 1, "y", 1, "z", 1, "time", 0.5f, 
                "islocal", true,
                "oncompletetarget", gameObject, "oncomplete", "OnShowComplete"));

        // The back key closes the window the same way the close button does; Hide pops this entry.
        BackKeyManager.Push(() => OnClickCloseBtn());
    }

    public override void Hide() {
        BackKeyManager.Pop();

        // Shrinks to 0.0001 over 0.15 s; OnHideComplete then returns control to the window
        // manager.
        iTween.ScaleTo (container, iTween.Hash(
                "x", 0.0001f, "y", 0.0001f, "z", 0.0001f, "time", 0.15f, 
                "islocal", true,
                "oncompletetarget", gameObject, "oncomplete", "OnHideComplete"));
    }
    
    /// <summary>
    /// Clearing windowManager afterwards makes any later send or close handler that checks it do
    /// nothing.
    /// </summary>
    public void OnHideComplete() {
        windowManager.OnCompleteCloseWindowScene();
        windowManager = null;
        container = null;
    }

// ---------------------------------------------------
// inner
// ---------------------------------------------------

    public Texture2D GetUserTexture(MessageListCell.UserType userType) {
        // Returns null until that user's texture has loaded, and it stays null if the URL was
        // empty or the download failed.
        return userTextures[(int)userType];
    }

    private void OnUserTextureLoaded(MessageListCell.UserType userType) {
        // Updates every cell already under the scroll view, so bubbles created before the download
        // finished get the photo too.
        MessageListCell[] messageListCells = scroll.transform.GetComponentsInChildren<MessageListCell>();
        foreach (MessageListCell messageListCell in messageListCells) {
            messageListCell.SetPhotoImage(userType, userTextures[(int)userType]);
        }
    }

    private void LoadUserTexture(MessageListCell.UserType userType, string url,
        Action<MessageListCell.UserType> onLoad) {
        if (string.IsNullOrEmpty(url)) {
            return;
        }
        StartCoroutine(DoLoadUserTexture(userType, url, onLoad));
    }

    // 画像を読み込んでTextureを設定
    private System.Collections.IEnumerator DoLoadUserTexture(MessageListCell.UserType userType, string url,
        Action<MessageListCell.UserType> onLoad) {
        WWW www = new WWW(url);
        yield return www;
        
        // A failed download is only logged and leaves the slot null; the WWW is disposed either
        // way once the request has finished.
        if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogError("Load image failed: " + www.error);
		} else {
            Texture2D tex = www.texture;
            if (tex != null) {
                tex.filterMode = FilterMode.Bilinear;
                userTextures[(int)userType] = tex;
                onLoad.Invoke(userType);
            }
        }

        www.Dispose();
    }    
    
    // ---------------------------------------
    
    public void OnClickCloseBtn() {
		if (windowManager != null) {
            windowManager.CloseWindowScene();
            // Range(0, 100) gives 0 to 99, so a ratio of 10 shows the ad 10 times in 100, 0 never
            // and 100 always.
            if (UnityEngine.Random.Range(0, 100) < DataManager.Instance.masterData.message_interstitial_ratio) {
                // A new ad object is made for each showing and destroys its own GameObject when
                // the ad is closed.
                AdDisplayer adDisplayer = AdDisplayer.Create();
                adDisplayer.ShowInterstitial();
                adDisplayer.OnAdClosed += () => {
                    Destroy(adDisplayer.gameObject);
                };
			}
		}
    }

    // ---------------------------------------

    public void OnMessageChange(GameObject inputObject) {
        InputHelper.LimitInput(inputObject, Const.MAX_MESSAGE_LENGTH);
    }
    
    public void OnClickSendBtn() {
        if (windowManager == null) {
            return;
        }

        // The text is limited again on send, then whitespace-only input is dropped, e.g. "   "
        // trims to empty and nothing is sent; the message itself is sent untrimmed.
        string message = InputHelper.LimitInput(InputHelper.GetInputText(messageLabel), Const.MAX_MESSAGE_LENGTH);

        if (string.IsNullOrEmpty(message.Trim())) {
            return;
        }

        // On success the input is cleared and the history fetched again, and that fetch's callback
        // switches the blocker off; on failure the blocker is switched off here and the typed text
        // is kept.
        MessageSendRequest request = new MessageSendRequest(friendUserId, message,
            response => {
                if (response.IsOk) {
                    messageLabel.GetComponent<UIInput>().value = string.Empty;
                    RequestMessage();
                } else {
                    inputBlocker.SetActive(false);
                }
            });
        request.Load(true);

        // The blocker goes on after Load is issued and keeps further input off until one of the
        // callbacks switches it off.
        inputBlocker.SetActive(true);
    }

    // ---------------------------------------

    private void RequestMessage() {
        // The response replaces the whole list rather than appending to it, so the cells show the
        // server's copy of the history.
        MessageRequest request = new MessageRequest(
            friendUserId,
            response => {
				if(response.IsOk) {
                    list.Clear();
                    foreach (Message message in ((MessageRequest)response.request).messages) {
                        list.Add(message);
                    }
                    // Cells are destroyed and recreated from the refilled list, and each new cell
                    // reads the current avatars through GetUserTexture.
                    listController.Clear();
                    listController.CreateCells(adapter);

                    ScrollToBottom();                      
				}
                // Runs on failure too, so a failed fetch does not leave the window blocked.
                inputBlocker.SetActive(false);
            });
        request.Load(true);
    }
    
    private void ScrollToBottom() {
        // The drag amounts come from the content pivot's offset; both axes are applied twice,
        // first with the last argument false and then true.
        Vector2 pivotOffset = NGUIMath.GetPivotOffset(scroll.contentPivot);
        scroll.SetDragAmount(pivotOffset.x, pivotOffset.y, false);
        scroll.SetDragAmount(pivotOffset.x, pivotOffset.y, true);
    }
}
