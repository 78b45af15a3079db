/*
 * Login bonus news window. Show first moves the container off-screen and refreshes user data. On
 * success it shows the held candy count and runs the base slide-in, which calls SetUi to fill in
 * the title, message and bonus amount. On a failed response it calls Hide.
 */
using UnityEngine;

/// <summary>
/// お知らせウィンドウに対する処理
/// </summary>
public class LoginBonusWindowSceneController : NewsDetailWindowSceneBase
{

    public UILabel titleLabel;
    public UILabel messageLabel;
    public UILabel bonusCountLabel;
    public UILabel haveCountLabel;
    
    #region Override

    public override void Show() {
        // The container stays below the screen while the request is pending, so the window does
        // not appear before the candy count is known.
        container.transform.localPosition = new Vector3(0f, -1000f, 0f);
        
        var request = new GetUserDataRequest(response => {
            if (response.IsOk) {
                var candyCount = DataUtils.GetItemCount(ItemId.CANDY);
                haveCountLabel.text = string.Format("{0}", candyCount);
                base.Show();
            } else {
                Hide();
            }
        });
        request.Load();
    }
    
    #endregion

    #region Original Method

    protected override void SetUi(NewsData newsData)
    {
        var stringMaster = MasterManager.Instance.stringMaster;
        // Single and consecutive bonuses use separate string keys for the title and message. The
        // candy count fills the message placeholder and is also shown as "+count", e.g. +30.
        var consecutive = (newsData.type == NewsType.CONSEQUTIVE_LOGIN_BONUS);
        var messageKey = consecutive ? "TXT_D_LOGIN_CONTINUE_BONUS" : "TXT_D_LOGIN_BONUS";

        titleLabel.text = stringMaster.GetStringByStringKey(consecutive ? "TXT_D_LOGIN_CONTINUE_BONUS_TITLE" : "TXT_D_LOGIN_BONUS_TITLE");
        messageLabel.text = string.Format(stringMaster.GetStringByStringKey(messageKey), newsData.candyCount);
        bonusCountLabel.text = string.Format("+{0}", newsData.candyCount);
    }

    #endregion
}
