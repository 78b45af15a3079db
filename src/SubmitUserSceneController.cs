/*
 * Runs the new-user form: nickname, sex, country, optional birthday, photo and starting monster.
 * Show builds the static picker lists and defaults. Native picker plugins call the onMM methods
 * back by this object's name, and pickerType records which drum picker is open. Starting monsters
 * are fetched once, cached and filtered by sex for the selection window, whose result sets
 * monster. Update enables submit only when the required fields are filled, and OnClickSubmitBtn
 * hands the values to SetProfileRequestTransition for the switch to the top scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SubmitUserSceneController : AbstractController
{
	private enum PickerType
	{
		BIRTHDAY,
		SEX,
		COUNTRY
	}

	public UILabel nicknameLabel;
	public UILabel sexLabel;
	public UILabel countryLabel;
	public UILabel birthdayLabel;
	public UIButton submitBtn;
	public UIButton selectMonsterBtn;
	public UITexture photo;
	public UISprite hatenaIcon;
	public MonsterViewController monsterViewController;

	private List<UserMonster> startMonsters;

	/// <summary>
	/// Starts empty, so the profile request sends no photo unless one was picked.
	/// </summary>
	private string base64Photo = string.Empty;
	/// <summary>
	/// Static and rebuilt on every Show. countryNames[i] names countryIds[i], and
	/// selectedCountryIndex indexes both arrays.
	/// </summary>
	private static int[] countryIds;
	private static string[] countryNames;
	private static string[] sexes;

	private int selectedSexIndex;
	private int selectedCountryIndex;
	private string selectedBirthday;
	private PickerType pickerType;
	
	private UserMonster monster;
	private bool monsterSelected;


	public override void Show()
	{
		this.gameObject.SetActive(true);
		monsterViewController.gameObject.SetActive(false);
		var masterManager = MasterManager.Instance;
		var stringMaster = masterManager.stringMaster;
		// The order matters: GetSexIdFromIndex maps picker index 0 to sex id 2 and index 1 to sex
		// id 1.
		sexes = new string[]{
			stringMaster.GetStringByStringKey(Const.STR_KEY_SEX_NAME_ + "2"),
			stringMaster.GetStringByStringKey(Const.STR_KEY_SEX_NAME_ + "1")};
		countryIds = masterManager.areaMaster.GetCounryIds();
		// When the area master returns null, a single fixed entry is used so the country picker
		// has an item.
		if (countryIds == null)
		{
			countryIds = new int[] {392};
		}
		countryNames = new string[countryIds.Length];
		for (var i = 0; i < countryIds.Length; i++)
		{
			countryNames[i] = GetCountryName(countryIds[i]);
		}
		var today = System.DateTime.Today;
		// The birthday picker defaults to today as year/month/day, with month and day zero-padded.
		this.selectedBirthday = string.Format("{0}/{1:00}/{2:00}", today.Year, today.Month, today.Day);
		var langType = DataManager.Instance.langType;
		switch (langType)
		{
		case LanguageSelector.LanguageType.JAPANESE:
			// For Japanese, the Japan entry is preselected when present. Other languages keep the
			// current index, which is 0 on a new instance.
			this.selectedCountryIndex = this.FindCountryIndex(CountryID.JAPAN, selectedCountryIndex);
			break;
		}

		this.ShowTutorial();
	}
	
	private int FindCountryIndex(CountryID countryId, int defaultValue)
	{
		var index = System.Array.IndexOf(countryIds, (int)countryId);
		if (0 <= index)
		{
			return index;
		}
		return defaultValue;
	}
	
	private void ShowTutorial()
	{
		TutorialImpl.ShowInitialUserRegistration();
	}

	private void Update()
	{
		// Birthday and photo are optional. Nickname, sex and country must each differ from their
		// input's placeholder text and be non-empty, and a monster must be chosen. The collider
		// follows the state, so a disabled button also ignores taps.
		if (this.monsterSelected &&
		    this.nicknameLabel.text != nicknameLabel.GetComponent<UIInput>().defaultText &&
		    this.nicknameLabel.text.Length > 0 &&
		    this.sexLabel.text != sexLabel.GetComponent<UIInput>().defaultText &&
		    sexLabel.text.Length > 0 &&
		    countryLabel.text != countryLabel.GetComponent<UIInput>().defaultText &&
		    countryLabel.text.Length > 0)
		{
			submitBtn.SetState(UIButtonColor.State.Normal, true);
			submitBtn.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			submitBtn.SetState(UIButtonColor.State.Disabled, true);
			submitBtn.GetComponent<BoxCollider>().enabled = false;
		}
	}

	public override void Hide()
	{
		this.gameObject.SetActive(false);
		// Dropping the cache makes the next monster selection fetch the start monsters again.
		this.startMonsters = null;
	}

	/// <summary>
	/// 性別ピッカーを開く
	/// </summary>
	public void OnClickSexForm()
	{
		pickerType = PickerType.SEX;
		MMOKUIPlugin.showDrumPicker("Done", "Cancel", sexes, selectedSexIndex, this.name);
	}
	
	/// <summary>
	/// 出身地ピッカーを開く
	/// </summary>
	public void OnClickCountryForm()
	{
		pickerType = PickerType.COUNTRY;
		MMOKUIPlugin.showDrumPicker("Done", "Cancel", countryNames, selectedCountryIndex, this.name);
	}

	/// <summary>
	/// ドラムピッカーで項目を選択した時にコールされるメソッド
	/// </summary>
	public void onMMDrumPickerPicked (string selectedIndex)
	{
		// The plugin passes the index as a string; a non-numeric value makes int.Parse throw.
		int index = int.Parse (selectedIndex);
		switch (pickerType)
		{
		case PickerType.COUNTRY:
			selectedCountryIndex = index;
			countryLabel.text = countryNames[index];
			countryLabel.color = new Color(1, 1, 1);
			break;
		case PickerType.SEX:
			// Changing sex after picking a monster swaps it for the monster with the same
			// attribute and the new sex. For example, index 0 to 1 switches from sex id 2 to sex
			// id 1.
			if (this.selectedSexIndex != index && monsterSelected)
			{
				this.monster = GetUserMonsterByMonsterAttr(monster.attribute, GetSexIdFromIndex(index));
				UpdateMonsterView();
			}
			selectedSexIndex = index;
			sexLabel.text = sexes[index];
			sexLabel.color = new Color(1, 1, 1);
			break;
		default:
			Debug.LogError("Illegal pickerType: " + pickerType);
			break;
		}
	}
	
	private static string GetCountryName(int countryId)
	{
		StringMaster stringMaster = MasterManager.Instance.stringMaster;
		return stringMaster.GetStringByStringKey(Const.STR_KEY_COUNTRY_NAME_ + countryId);
	}

	/// <summary>
	/// ドラムピッカーで何も選択せずにキャンセルした時にコールされるメソッド
	/// </summary>
	public void onMMDrumPickerCanceled (string defaultIndex)
	{
	}
	
	/// <summary>
	/// 誕生日ピッカーを開く
	/// </summary>
	public void OnClickBirthdayForm()
	{
		pickerType = PickerType.BIRTHDAY;
		DateUtils.CallDatePickerPlugin(this.selectedBirthday, this.name);
	}

	/// <summary>
	/// デートピッカーでデートを選択した時にコールされるメソッド
	/// </summary>
	public void onMMDatePicked (string dateString)
	{
		// The date is validated without slashes. On a null result the label and selectedBirthday
		// stay unchanged.
		var date = DateUtils.ExtractDate(dateString.Replace ("/", string.Empty));
		if (date == null)
		{
			return;
		}
		birthdayLabel.text = dateString;
		birthdayLabel.color = new Color(1, 1, 1);
		this.selectedBirthday = birthdayLabel.text;
	}
	
	/// <summary>
	/// デートピッカーで何も選択せずにキャンセルした時にコールされるメソッド
	/// </summary>
	public void onMMDateCanceled (string defDate)
	{
	}

	/// <summary>
	/// 写真を選ぶボタンを押したときによばれる
	/// </summary>
	public void OnClickSelectPhotoBtn()
	{
		MMImagePickerPlugin.showImagePicker (this.name, MMIMAGEPICKER_IMAGE_TYPE.CROPPED);
	}

	/// <summary>
	/// 画像を選択した時にコールされるメソッド
	/// </summary>
	public void onMMImagePicked(string base64Image)
	{
		var tex = MMImagePickerPlugin.base64ToTexture2D(base64Image);
		tex.filterMode = FilterMode.Bilinear;
		photo.mainTexture = tex;
		this.base64Photo = base64Image;
	}

	/// <summary>
	/// 画像選択でキャンセルした時にコールされるメソッド
	/// </summary>
	public void onMMImageCanceled (string emptyString)
	{
	}
	
	/// <summary>
	/// 選ぶボタンを押したときによばれる
	/// </summary>
	public void OnClickSelectMonsterBtn()
	{
		// The cached list avoids a second request. If the request fails, no window opens.
		if (this.startMonsters != null)
		{
			this.OpenSelectMonsterWindowScene();
			return;
		}
		GetStartMonsterRequest request = new GetStartMonsterRequest(response => {
				if (response.IsOk)
				{
					this.startMonsters = ((GetStartMonsterRequest)response.request).StartMonsters;
					this.ModifyStartMonstersRecommendation();
					this.OpenSelectMonsterWindowScene();
				}
			});
		request.Load(true);
	}

	/// <summary>
	/// 完了ボタンを押したときによばれる
	/// </summary>
	public void OnClickSubmitBtn()
	{
		var transitionObject = new GameObject("Transition");
		var transition = transitionObject.AddComponent<SetProfileRequestTransition>();
		var nickName = nicknameLabel.text;
		// The name is cut again here to at most MAX_NAME_LENGTH characters, as OnNameChange does.
		if (Const.MAX_NAME_LENGTH < nickName.Length)
		{
			nickName = nickName.Substring(0, Const.MAX_NAME_LENGTH);
		}
		transition.nick_name = nickName;
		transition.sex = GetSexIdFromIndex(selectedSexIndex);
		if (IsBirthdayFilled())
		{
			// Slashes are removed from the label, and an unfilled birthday is sent as null.
			transition.birthday = birthdayLabel.text.Replace ("/", string.Empty);
		}
		else
		{
			transition.birthday = null;
		}
		transition.country = countryIds[this.selectedCountryIndex];
		transition.photo = this.base64Photo;
		// monster is set only by the selection window or the sex picker, and Update keeps submit
		// disabled until one is chosen.
		transition.monster_id = this.monster.monster_id;

		SceneManager.Instance.SwitchSceneController(
			"1500_TopScene", this, transition, delegate {
				// The completion callback destroys this controller's object after the switch.
				Destroy(gameObject);
			});
	}
	
	/// <summary>
	/// 選択モンスター情報を変更する。
	/// おすすめのモンスターが存在するならば、同じ属性のモンスターをすべておすすめにする。
	/// </summary>
	private void ModifyStartMonstersRecommendation()
	{
		// -1 means no recommended monster was found. For example, with attributes 12, 11, 11 where
		// the first 11 is recommended, both 11 entries become recommended and the 12 entry does
		// not.
		var attrOfRecommendedMonster = -1;
		for (var i = 0; i < this.startMonsters.Count; i++)
		{
			var userMonster = this.startMonsters[i];
			if (userMonster.osusume_flg)
			{
				attrOfRecommendedMonster = this.startMonsters[i].attribute;
				break;
			}
		}
		for (var i = 0; i < this.startMonsters.Count; i++)
		{
			var userMonster = this.startMonsters[i];
			if (userMonster.attribute == attrOfRecommendedMonster)
			{
				userMonster.osusume_flg = true;
				this.startMonsters[i] = userMonster;
			}
		}
	}

	/// <summary>
	/// Select モンスター ウィンドウ シーンを開きます。
	/// </summary>
	private void OpenSelectMonsterWindowScene()
	{
		var sex = GetSexIdFromIndex(this.selectedSexIndex);
		// The selection window reads this static list in its Show, so it must be set before
		// opening.
		SelectMonsterWindowController.EnableMonsters = this.GetUserMonstersBySex(sex);
		WindowManager windowManager = WindowManager.Create();
		// 選択したモンスターを反映する
		windowManager.OpenWindowScene("1302_SelectMonsterWindowScene", () =>
		{
			// selectedData stays null when the window closes without OK, so the current monster is
			// kept.
			if (windowManager.selectedData != null)
			{
				this.monster = (UserMonster)windowManager.selectedData;
				this.UpdateMonsterView();
			}
		});
	}

	/// <summary>
	/// モンスター外見をアップデート
	/// </summary>
	private void UpdateMonsterView()
	{
		monsterViewController.gameObject.SetActive(true);
		monsterViewController.type = MonsterViewType.UISPRITE;
		monsterViewController.SetMonsterId(this.monster.monster_id);
		monsterViewController.SetScale(0.243309f);
		monsterViewController.SetUIDepth(13);
		hatenaIcon.gameObject.SetActive(false);
		this.monsterSelected = true;
	}

	public void OnNameChange(GameObject inputObject)
	{
		var input = inputObject.GetComponent<UIInput>();
		if (input == null)
		{
			return;	
		}
		// Normalization runs before the length cut, so the limit applies to the normalized text.
		var value = InputHelper.Normalize(input.value);
		if (Const.MAX_NAME_LENGTH < value.Length)
		{
			value = value.Substring(0, Const.MAX_NAME_LENGTH);
		}
		input.value = value;
	}

	/// <summary>
	/// 性別フォーム選択インデックスから性別を取得する
	/// </summary>
	private static Sex GetSexIdFromIndex(int index)
	{
		return (Sex)(2 - index);
	}
	
	/// <summary>
	/// 誕生日がちゃんと埋まっているかどうか
	/// </summary>
	private bool IsBirthdayFilled()
	{
		return birthdayLabel.text != birthdayLabel.GetComponent<UIInput>().defaultText &&
			birthdayLabel.text.Length > 0;
	}
	/// <summary>
	/// 属性と性別を指定して、対象ユーザーモンスターを返す。
	/// </summary>
	/// <returns>対象ユーザーモンスター</returns>
	/// <param name="attribute">属性値</param>
	/// <param name="sex">性別</param>
	public UserMonster GetUserMonsterByMonsterAttr(int attribute, Sex sex)
	{
		// Returns the first match. With none, it logs an error and returns a default UserMonster.
		foreach (var monster in this.startMonsters)
		{
			if (monster.attribute == attribute &&
			    monster.monster_sex == sex)
			{
				return monster;
			}
		}
		Debug.LogError("Cannot find monster for attr=" + attribute + ", sex=" + sex);
		return new UserMonster();
	}
	
	/// <summary>
	/// 性別で絞ったUserMonsterリストを取得する。
	/// </summary>
	/// <returns>絞ったUserMonsterリスト</returns>
	/// <param name="sex">性別</param>
	public List<UserMonster> GetUserMonstersBySex(Sex sex)
	{
		// Builds a new list on each call, holding only the start monsters of the given sex.
		return this.startMonsters.Where(userMonster => userMonster.monster_sex == sex).ToList();
	}
}
