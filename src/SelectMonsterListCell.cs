/*
 * Shows one starting monster in the selection list: its sprite, a tint when selected and a badge
 * when recommended.
 */
using UnityEngine;

public class SelectMonsterListCell : AbstractListCell {
	public MonsterViewController monsterViewController;
	public UISprite osusume;
	public UISprite baseCircle;
	
	public void Start()
	{
		UIPlaySound buttonSound = gameObject.AddComponent<UIPlaySound>();
		buttonSound.audioClip = AudioManager.Instance.Btn01;
		buttonSound.trigger = UIPlaySound.Trigger.OnPress;
	}

	/// <summary>
	/// data must be a UserMonster, or the cast throws. Selected monsters get the fixed tint below,
	/// and all others get white.
	/// </summary>
	public override void SetData(object data, int index) {
		var userMonster = (UserMonster)data;
		monsterViewController.type = MonsterViewType.UISPRITE;
		monsterViewController.SetMonsterId(userMonster.monster_id);
		monsterViewController.SetScale(0.1216545f);
		monsterViewController.SetUIDepth(310);
		if (userMonster.selected)
		{
			baseCircle.color = new Color(0.87f, 0.6f, 0.16f, 1);
		}
		else
		{
			baseCircle.color = new Color(1, 1, 1, 1);
		}
		osusume.gameObject.SetActive(userMonster.osusume_flg);
	}
}
