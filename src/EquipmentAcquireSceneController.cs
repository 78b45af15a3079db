/*
 * Runs a three-page reward window tied to the player's friend count. Show picks a title from the
 * friend-count tier, turns on only the first page and makes the back key act like OK. The first
 * page's OK button stops the menu music and shows the ball. The ball button starts a roulette
 * coroutine that flickers random icons for ROULETTE_TIME seconds, then settles on the icon and
 * message for the static acquiredEquipmentType and turns the pages to the last one.
 * acquiredEquipmentType is read only when the roulette ends, so it must hold the result by then.
 */
using UnityEngine;
using System;
using System.Collections;

public class EquipmentAcquireSceneController : AbstractController
{
    /// <summary>
    /// Friend-count thresholds; the chosen value also becomes the title key suffix, e.g. index 1
    /// gives TXT_WEAR_WINDOW_TITLE_30.
    /// </summary>
    private static readonly int[] kCountTable = {10, 30, 60, 100};
    /// <summary>
    /// Parallel with kMessageKeyTable: one index picks both the icon and its message.
    /// </summary>
    private static readonly string[] kSpriteNameTable = {
        "btn_ball_hane_icon",
        "btn_ball_kiba_icon",
        "btn_ball_sippo_icon",
        "btn_ball_tsuno_icon",
        "btn_ball_shiro_icon"
    };
    
    private static readonly string[] kMessageKeyTable = {
        "TXT_WEAR_WINDOW_HANE",
        "TXT_WEAR_WINDOW_KIBA",
        "TXT_WEAR_WINDOW_SIPPO",
        "TXT_WEAR_WINDOW_TSUNO",
        "TXT_WEAR_WINDOW_SHIRO"
    };

    private const float ROULETTE_TIME = 3F;
    
    public GameObject[] pages;
    public UILabel titleLabel;
    public UISprite equipmentSprite;
    public UILabel page2Desc2;
    public UILabel page3Desc;
    
    public GameObject ballRoot;
    public UIButton ballBtn;

    public static Equipment.Type acquiredEquipmentType;
    
    public override void Show() {
        // Always 0..3, so it is a valid index into kCountTable.
        int index = GetFriendCountIndex();
        string key = string.Format("TXT_WEAR_WINDOW_TITLE_{0}", kCountTable[index]);
        titleLabel.text = MasterManager.Instance.stringMaster.GetStringByStringKey(key);

        gameObject.SetActive(true);

        // Only the first page is visible at start; SetPage then moves forward one page at a time.
        for (int i = 0; i < pages.Length; i++) {
            pages[i].SetActive(i == 0);
        }
        
        ballRoot.SetActive(false);
        
        // The back key closes the scene just as OK does; Hide pops this entry.
        BackKeyManager.Push(delegate {
            OnClickOkBtn();
        });
    }
    
    /// <summary>
    /// Scans thresholds from highest to lowest and returns the first one the count reaches.
    /// Example: 45 friends fails 100 and 60, passes 30, so the result is 1. Index 0 is never
    /// tested, so any count below 30, even below 10, falls through to 0.
    /// </summary>
    private int GetFriendCountIndex() {
        int count = DataManager.Instance.myUserData.friend_count;
        int i = kCountTable.Length;

        while ((--i) > 0) {
            if (count >= kCountTable[i]) {
                return i;
            }
        }
        
        return 0;
    }

    /// <summary>
    /// Menu music was stopped when the ball appeared, so it is restarted here.
    /// </summary>
    public override void Hide() {
        BackKeyManager.Pop();
        gameObject.SetActive(false);
        AudioManager.Instance.PlayMenuBGM();
    }
    
    /// <summary>
    /// Hides only page-1, so it is correct only when pages advance in order from the previous page.
    /// </summary>
    private void SetPage(int page) {
        pages[page - 1].SetActive(false);
        pages[page].SetActive(true);
    }

    public void OnClickPage1OkBtn() {
        AudioManager.Instance.StopMenuBGM();
        page2Desc2.gameObject.SetActive(true);
        ballRoot.SetActive(true);
        ballBtn.enabled = true;
        // The equipment icon stays hidden until the roulette starts.
        equipmentSprite.enabled = false;
        SetPage(1);
    }

    public void OnClickPage2BallBtn() {
        AudioPlayer.PlayBgm("Sounds/Common/se_ball_spin");
        // Disabling the button keeps a second tap from starting a second roulette.
        ballBtn.enabled = false;
        page2Desc2.gameObject.SetActive(false);
        equipmentSprite.enabled = true;
        StartCoroutine(Roulette());
    }
    
    public void OnClickOkBtn() {
        NoEffectTransition transition = NoEffectTransition.Create(0.1F, 0.1F);
        SceneManager.Instance.PopSceneController(transition, null);
    }
    
    private IEnumerator Roulette() {
        // Time moves forward by frame time, so the icon changes once a frame for about three
        // seconds whatever the frame rate.
        for (float time = 0; time < ROULETTE_TIME; time += Time.deltaTime) {
            // The integer Range excludes its upper bound, giving 0..4.
            int randomIndex = UnityEngine.Random.Range(0, kSpriteNameTable.Length);
            equipmentSprite.spriteName = kSpriteNameTable[randomIndex];
            yield return null;
        }
        
        // NONE maps to index 0; every other type maps to its value minus one, so type values
        // must line up with the tables.
        int index = acquiredEquipmentType == Equipment.Type.NONE ? 0 : (int)acquiredEquipmentType - 1;
        equipmentSprite.spriteName = kSpriteNameTable[index];
        page3Desc.text = MasterManager.Instance.stringMaster.GetStringByStringKey(kMessageKeyTable[index]);
        
        // The spin sound was started through PlayBgm, so StopBgm ends it before the hit sound
        // plays.
        AudioPlayer.StopBgm();
        AudioPlayer.PlaySe("Sounds/Common/se_ball_atari");
        
        SetPage(2);
    }
}
