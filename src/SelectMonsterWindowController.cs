/*
 * Window for picking a starting monster. Show fills the list from the static EnableMonsters, which
 * the caller sets before opening, and scales the window in. A tapped cell comes back through
 * SelectMonsterListController to OnSelectedMonster, which marks that monster, rebuilds the cells
 * and shows its description. OK stores the choice in the window manager's selectedData and closes
 * the window. Hide clears EnableMonsters and scales the window out before telling the manager the
 * close is done.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectMonsterWindowController : AbstractWindowController {
	/// <summary>
	/// Male and female of a species share one description key. A species missing from this table
	/// makes the lookup in OnSelectedMonster throw.
	/// </summary>
	private static readonly Dictionary<MonsterSpecies, string> kMonsDescriptionTable = new Dictionary<MonsterSpecies, string>
	{
		{MonsterSpecies.WORM_M,   "TXT_1_INFO"},
		{MonsterSpecies.WORM_F,   "TXT_1_INFO"},
		{MonsterSpecies.DEBU_M,   "TXT_2_INFO"},
		{MonsterSpecies.DEBU_F,   "TXT_2_INFO"},
		{MonsterSpecies.FROG_M,   "TXT_3_INFO"},
		{MonsterSpecies.FROG_F,   "TXT_3_INFO"},
		{MonsterSpecies.KAIJU_M,  "TXT_4_INFO"},
		{MonsterSpecies.KAIJU_F,  "TXT_4_INFO"},
		{MonsterSpecies.NATIVE_M, "TXT_5_INFO"},
		{MonsterSpecies.NATIVE_F, "TXT_5_INFO"}
	};
	
	/// <summary>
	/// Gets or sets 選択時に表示するモンスターリスト
	/// </summary>
	/// <value>選択時に表示するモンスターリスト</value>
	public static List<UserMonster> EnableMonsters { get; set; }

	private AbstractListAdapter adapter;
	public GameObject container;
	public SelectMonsterListController listController;
	public UILabel messageLabel;
	public GameObject okBtn;

	private UserMonster selectedMonster;
	private bool monsterSelected;
	
	public override void Show()
	{
		this.adapter = new ConcreteListAdapter();
		// Without a window manager no caller supplies EnableMonsters. A fixed list of five sample
		// monsters is shown instead, with the last one marked recommended.
		if (this.windowManager != null)
		{
			this.adapter.list = EnableMonsters;
		}
		else
		{
			var testMonsters = new List<UserMonster>();
			testMonsters.Add(CreateDummyMons(12, MonsterSpecies.FROG_F));
			testMonsters.Add(CreateDummyMons(13, MonsterSpecies.KAIJU_F));
			testMonsters.Add(CreateDummyMons(14, MonsterSpecies.DEBU_F));
			testMonsters.Add(CreateDummyMons(15, MonsterSpecies.WORM_F));
			testMonsters.Add(CreateDummyMons(11, MonsterSpecies.NATIVE_F, true));
			this.adapter.list = testMonsters;
		}
		
		var stringMaster = MasterManager.Instance.stringMaster;

		this.messageLabel.text = stringMaster.GetStringByStringKey("TXT_0_INFO");
		this.listController.controller = this;
		this.listController.CreateCells(this.adapter, null);
		this.monsterSelected = false;
		// OK stays disabled until a cell is tapped, and OnClickOkBtn also checks monsterSelected.
		CommonButton.SetEnable(this.okBtn, false);

		iTween.ScaleTo(this.container,
		               iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.5f, "islocal", true,
		            "oncompletetarget", this.gameObject, "oncomplete", "OnShowComplete"));
	}
	
	public void OnShowComplete()
	{
		if (this.windowManager != null)
		{
			// Clears any earlier result, so a window closed without OK leaves selectedData null
			// for the caller.
			this.windowManager.selectedData = null;	
		}
	}

	public override void Hide()
	{
		EnableMonsters = null;
		iTween.ScaleTo(this.container,
		               iTween.Hash("x", 0.0001f, "y", 0.0001f, "z", 0.0001f, "time", 0.15f, "islocal", true,
		            "oncompletetarget", this.gameObject, "oncomplete", "OnHideComplete"));
	}
	
	public void OnHideComplete()
	{
		this.windowManager.OnCompleteCloseWindowScene();
		this.windowManager = null;
		this.container = null;
	}
	
	/// <summary>
	/// モンスター選択イベントハンドラ
	/// </summary>
	public void OnSelectedMonster(UserMonster monster)
	{
		this.selectedMonster = monster;
		this.monsterSelected = true;
		CommonButton.SetEnable(this.okBtn, true);
		// Only entries whose monster_id equals the tapped one end up selected. Each entry is
		// written back to the list, so the change holds whether UserMonster is a class or a
		// struct.
		for (var i = 0; i < this.adapter.list.Count; i++)
		{
			var userMonster = (UserMonster)this.adapter.list[i];
			userMonster.selected = userMonster.monster_id == monster.monster_id;
			this.adapter.list[i] = userMonster;
		}
		// Clearing and rebuilding the cells makes SetData redraw every highlight.
		this.listController.Clear();
		this.listController.CreateCells(this.adapter, null);
		this.messageLabel.text = MasterManager.Instance.stringMaster.GetStringByStringKey(kMonsDescriptionTable[monster.monster_id]);
	}
	
	/// <summary>
	/// OKボタンを押したときによばれる
	/// </summary>
	public void OnClickOkBtn()
	{
		if (this.monsterSelected == false)
		{
			return;
		}
		if (this.windowManager != null)
		{
			this.windowManager.selectedData = this.selectedMonster;
			this.windowManager.CloseWindowScene();
		}
	}

	private static UserMonster CreateDummyMons(int attr, MonsterSpecies monsterId, bool recommended = false)
	{
		return new UserMonster
			{
				attribute = attr,
				monster_id = monsterId,
				monster_sex = Sex.MALE,
				monster_type = 3,
				osusume_flg = recommended
			};
	}
}
