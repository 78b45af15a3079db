/*
 * Adds a press sound on top of the shared button scaling, and offers a helper that switches a
 * button's input and its look together.
 */
using UnityEngine;

public class CommonButton : CommonButtonBase {

		protected override void Start()
		{
				base.Start();
				var sound = gameObject.AddComponent<UIPlaySound>();
				sound.audioClip = AudioManager.Instance.Btn01;
				sound.trigger = UIPlaySound.Trigger.OnPress;
		}

		// ボタンの有効無効切り替え
		public static void SetEnable(GameObject btnGo, bool value)
		{
				// The object must have a BoxCollider, because turning it off is what blocks
				// touches. Without a UIButton, a UISprite is dimmed to 0.4 alpha instead.
				btnGo.GetComponent<BoxCollider>().enabled = value;
				
				UIButton button = btnGo.GetComponent<UIButton>();
				if (button != null) {
						button.SetState(value ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
				} else {
						UISprite sprite = btnGo.GetComponent<UISprite>();
						if (sprite != null) {
								sprite.color = value ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, 0.4f);
						}
				}
		}
}
