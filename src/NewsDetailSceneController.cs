/*
 * Window that slides a news detail panel up from 1000 units below its resting position. It fills
 * the title and message labels from the NewsData selected in the window manager, then slides the
 * panel back down on Hide. Both moves go through iTweenSwitcher, which sends OnShowComplete or
 * OnHideComplete to this object by name. OnHideComplete tells the manager the close finished, then
 * clears the manager and container references, so Show would need them assigned again.
 */
using UnityEngine;

public class NewsDetailSceneController : AbstractWindowController
{
    public GameObject container;
    public UILabel title;
    public UILabel message;

    void Awake() {
        // Starts off-screen so the panel is not visible before the first Show.
        container.transform.localPosition = new Vector3( 0, -1000, 0 );
    }

    public override void Show()
    {
        gameObject.SetActive( true );

        // Without a manager or selected data, the labels keep whatever text they had and the panel
        // still slides in.
        if (windowManager != null && windowManager.selectedData != null) {
            // The cast requires selectedData to be NewsData; any other type throws
            // InvalidCastException.
            NewsData newsData = (NewsData)windowManager.selectedData;
            SetUi(newsData);
        }

        // Reset on every Show so repeated openings always animate up from below.
        container.transform.localPosition = new Vector3( 0, -1000, 0 );

        iTweenSwitcher.MoveTo( container, iTween.Hash(
            "y", 0f,
            "time", 0.38f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnShowComplete",
            "easetype", iTween.EaseType.easeOutQuart
        ) );
    }

    private void SetUi(NewsData newsData) {
        StringMaster stringMaster = MasterManager.Instance.stringMaster;
        // Default title, replaced by every case except NOTICE; unlisted types keep it and leave
        // the message label untouched.
        title.text = newsData.title;

        switch (newsData.type) {
            case NewsType.LOGIN_BONUS:
                title.text = stringMaster.GetStringByStringKey("ログインボーナス");
                // The localized format string is looked up by its Japanese key, and {0} becomes
                // candyCount, for example 5.
                message.text = string.Format(stringMaster.GetStringByStringKey("お菓子のかけら {0}個\n受け取り後所持数"), newsData.candyCount);
            break;

            case NewsType.CONSEQUTIVE_LOGIN_BONUS:
                title.text = stringMaster.GetStringByStringKey("連続ログインボーナス");
                message.text = string.Format(stringMaster.GetStringByStringKey("お菓子のかけら {0}個\n受け取り後所持数"), newsData.candyCount);
            break;

            case NewsType.MESSAGE:
                title.text = stringMaster.GetStringByStringKey("メッセージ");
                // The sender line comes first, with the message body on the next line.
                string messageHeader = string.Format( stringMaster.GetStringByStringKey("{0}さんより："), newsData.senderUserName);
                message.text = messageHeader + "\n" + newsData.message;
            break;

            case NewsType.FRIEND_REQUEST:
                title.text = stringMaster.GetStringByStringKey("フレンド申請");
                message.text = newsData.title;
            break;

            case NewsType.NOTICE:
                message.text = newsData.message;
            break;

            case NewsType.FRIEND_LEVEL_UP:
                title.text = stringMaster.GetStringByStringKey("親密度LVアップ");
                message.text = newsData.title;
            break;

            case NewsType.SATOGO_GET:
                title.text = stringMaster.GetStringByStringKey("里子モンスターゲット");
                message.text = string.Format(stringMaster.GetStringByStringKey("ユーザネーム{0}さんとの\n親密度LVアップでモンスターを１体ゲット"), newsData.senderUserName);
            break;
        }
    }

    public override void Hide()
    {
        iTweenSwitcher.MoveTo( container, iTween.Hash(
            "y", -1000f,
            "time", 0.36f,
            "islocal", true,
            "oncompletetarget", gameObject,
            "oncomplete", "OnHideComplete",
            "easetype", iTween.EaseType.easeInQuart
        ) );
    }

    public void OnHideComplete() {
        // The manager is notified before its reference is dropped, since the call needs it.
        windowManager.OnCompleteCloseWindowScene();
        // Once cleared, OnClickOkBtn does nothing.
        windowManager = null;
        container = null;
    }

    public void OnClickOkBtn() {
        // The guard also covers clicks after OnHideComplete has run.
        if (windowManager != null) {
            windowManager.CloseWindowScene();
        }
    }
    
    public void OnInformationDetailReceived(NewsData newsData) {
        // Only logs the received data.
        Debug.Log("NewsDetailSceneController#OnInformationDetailReceived, " + newsData);
    }
}
