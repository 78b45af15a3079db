/*
 * Tab button for the friend screen; it carries the page it selects and adds a press sound at
 * Start. SetState with Disabled greys the button and turns off its collider so it ignores taps.
 * Any other state restores Normal and the collider.
 */
using UnityEngine;

/**
 * フレンド画面のタブ・ボタンのコントローラ
 */
public class TabButton : MonoBehaviour {

	public UIButton btn;

	public Page page;

    public void Start()
    {
        var buttonSound = gameObject.AddComponent<UIPlaySound>();
        buttonSound.audioClip = AudioManager.Instance.Btn01;
        buttonSound.trigger = UIPlaySound.Trigger.OnPress;
    }

	/** ボタンの状態を設定する(選択中画面ならDisableにする) */
	public void SetState(UIButtonColor.State state) {
		if (state == UIButtonColor.State.Disabled) {
			btn.SetState(UIButtonColor.State.Disabled, false);
			btn.GetComponent<BoxCollider>().enabled = false;
		} else {
			btn.SetState(UIButtonColor.State.Normal, false);
			btn.GetComponent<BoxCollider>().enabled = true;
		}
	}

	public enum Page {
		RESCUE_MAP,
		FRIENDS,
		REQUESTING_FRIENDS,
		REQUESTED_FRIENDS,
		HELPED_USERS
	};

}
