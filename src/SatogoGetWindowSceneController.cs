/*
 * Detail window for a monster fostered by a friend. SetUi formats the message with the sender name
 * and draws the monster from NewsData as a UI sprite at a fixed scale and UI depth.
 */
using UnityEngine;

/// <summary>
/// お知らせウィンドウに対する処理
/// </summary>
public class SatogoGetWindowSceneController : NewsDetailWindowSceneBase
{

    public MonsterViewController monsterViewController;
    public UILabel messageLabel;

    #region Original Method

    protected override void SetUi(NewsData newsData)
    {
        var stringMaster = MasterManager.Instance.stringMaster;
        messageLabel.text = string.Format(stringMaster.GetStringByStringKey("TXT_D_FOSTER_MONS"), newsData.senderUserName);
        monsterViewController.type = MonsterViewType.UISPRITE;
        monsterViewController.SetMonsterId(newsData.monsterId);

        monsterViewController.SetScale(0.34063262f);
        monsterViewController.SetUIDepth(610);
    }

    #endregion
}
