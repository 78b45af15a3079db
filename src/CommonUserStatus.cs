/*
 * Shows the signed-in user's status panel from DataManager's user data. Start writes the ID and
 * nickname once and, when a monster is set, configures the monster view as a UI sprite. Update
 * rewrites the point and piece counts every frame, so they follow data changes without any event
 * wiring. showBacklight plays the backlight's sprite animation and fades its alpha out with
 * iTween, which calls onHashUpdate with each value.
 */
using UnityEngine;
using System.Collections;

public class CommonUserStatus : MonoBehaviour {
    public UILabel userIDLabel;
    public UILabel nicknameLabel;
    public UILabel pieceCountLabel;
    public UILabel pointCountLabel;
    public GameObject backlight;
    public Vector3 backlightLocalScale;

    public MonsterViewController monsterViewController;

    // Use this for initialization
    public void Start() {
        UserData userData = DataManager.Instance.myUserData;
        SetUserID(userData.user.user_id);
        SetNickName(userData.user.nick_name);
        SetPointCountLabelText ();
        SetPieceCountLabelText ();

        // An EMPTY monster_id leaves the monster view unconfigured, so nothing is drawn for users
        // without a monster.
        if (userData.user.monster_id != MonsterSpecies.EMPTY) {
            monsterViewController.type = MonsterViewType.UISPRITE;
            monsterViewController.SetMonsterId (userData.user.EquippedMonsterId);
            monsterViewController.SetScale (0.097323604f);
            monsterViewController.SetUIDepth (110);
        }
        // Captures the scale the backlight has in the scene, before any frame runs. Update
        // reapplies it every frame, so a scale change made elsewhere during a frame is undone.
        backlightLocalScale = backlight.transform.localScale;

    }
	
	// Update is called once per frame
	public void Update () {
        SetPointCountLabelText ();
        SetPieceCountLabelText ();
        backlight.transform.localScale = backlightLocalScale;
	}

    public void showBacklight() {
        this.backlight.SetActive(true);
        // color (alpha) animation
        this.backlight.GetComponent<UISprite>().alpha = 1.0f;
        UISpriteAnimation animation = this.backlight.GetComponent<UISpriteAnimation>();
        animation.Play();
        Hashtable args = new Hashtable();
        // Alpha goes from 1 to 0 over one second after a one-second delay, so the backlight is
        // fully visible for the first second and transparent two seconds after the call.
        args.Add("delay", 1.0f);
        args.Add("from", 1.0f);
        args.Add("to", 0.0f);
        args.Add("time", 1.0f);
        // iTween calls onupdate by method name on the target object, here this gameObject, so
        // onHashUpdate must keep its name and float parameter even though it is private.
        args.Add("onupdate", "onHashUpdate");
        iTween.ValueTo(this.gameObject, args);
    
    }

    private void onHashUpdate(float val) {
        this.backlight.GetComponent<UISprite>().alpha = val;
    }

    private void SetUserID(int user_id) {
        StringMaster stringMaster = MasterManager.Instance.stringMaster;
        userIDLabel.text = stringMaster.GetStringByStringKey("TXT_F1_USERID") + " : " + user_id;
    }

    private void SetNickName(string nickname) {
        nicknameLabel.text = nickname;
    }

    private void SetPointCountLabelText() {
        UserData userData = DataManager.Instance.myUserData;
        // Only the maximum is padded, to two characters. For example, count 3 and max 5 give "3 /
        // 5", while a max of 10 or more gets no padding.
        pointCountLabel.text = userData.point_count.ToString() + " / " + userData.point_max.ToString().PadLeft(2, ' ');
    }

    private void SetPieceCountLabelText() {
        // GetItemCount returns 0 when the player has no piece item, so the label still shows a
        // number.
        pieceCountLabel.text = DataUtils.GetItemCount(ItemId.PIECE_MONSTER).ToString();
    }
}
