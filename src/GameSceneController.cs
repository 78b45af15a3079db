/*
 * Runs the in-game screen's life cycle: Show switches from menu to play, Hide reverses it, and the
 * finish methods route to the clear, new-leader, and continue scenes. Show marks the screen paused
 * until the sound bundle loads. After the load, the game components and the optional tutorial are
 * shown. The paused flag and PlayDataManager's gameStatus are shared state. Every route into the
 * pause window checks them, and Pause and Resume are the only places that change them during play.
 * The back key opens the pause window through a handler that Show pushes and Hide pops. So Show
 * and Hide must be called in pairs.
 */
using UnityEngine;

public class GameSceneController : AbstractController
{
    //-----------------------------------------------------------------------------
    // variables
    //-----------------------------------------------------------------------------
    // 他のスクリプトから参照する
    public GameComponentController gameComponentController = null;
    public GameTutorialController gameTutorialController = null;
    
    public GameObject cover;
    public AudioSource audioSrc;
    public AudioSource pauseAudioSrc;
    private SoundAssetBundleLoader soundAssetBundleLoader = null;
    /// <summary>
    /// True while the pause window is open or the sound bundle is still loading; OnClickPauseBtn2
    /// and OnApplicationPause do nothing while it is set.
    /// </summary>
    bool paused;

    static OnSceneComplete tm;

    void Awake()
    {
        cover.SetActive(false);
    }

    /// <summary>
    /// When the app goes to the background mid-play, this opens the pause window without the button
    /// sound effect. It skips when the screen is inactive or already paused.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(!this.gameObject.activeInHierarchy || paused)
        {
            return;
        }
        if(pauseStatus)
        {
            if(PlayDataManager.Instance.gameStatus == GameSceneStatus.STATUS_PLAY)
            {
                OnClickPauseBtn2();
            }
        }
    }

    public override void Show()
    {
        GameSceneDataManager.Instance.gainedMonsterId = 0;
        
        // enable this screen
        this.gameObject.SetActive(true);

        // Held true until the sound bundle callback runs, so the back key or an app pause cannot
        // open the pause window before the game components exist.
        this.paused = true;
        PlayDataManager.Instance.gameStatus = GameSceneStatus.STATUS_PLAY; 
        
        AudioManager.Instance.StopMenuBGM();

        soundAssetBundleLoader = SoundAssetBundleLoader.Create();
        // The callback shows the game components before the tutorial because the tutorial looks up
        // the ball and item objects those components create.
        soundAssetBundleLoader.LoadBundle(()=>{
            cover.SetActive(false);
            gameComponentController.Show(); // 見えないスタート位置で待機
            if(gameTutorialController != null)
            {
                gameTutorialController.Show(); // チュートリアル処理の前にボール・マス目作成
            }
            this.paused = false;
        });

        BGManager.GetBgSceneController.gameObject.SetActive(false);

        // Handles the back key during play the same as the pause button. The handler is removed by
        // the BackKeyManager.Pop in Hide.
        BackKeyManager.Push(() =>
        {
            if(PlayDataManager.Instance.gameStatus == GameSceneStatus.STATUS_PLAY)
            {
                OnClickPauseBtn();
            }
        });

        System.GC.Collect();
    }

    public override void Hide()
    {
        GameSceneDataManager.Instance.departureScene = DepatrureScene.SCENE_GAME;

        // do things like set view and controller to uninitialized.
        gameComponentController.Hide();
        if(gameTutorialController != null)
        {
            gameTutorialController.Hide();
        }

        // disable this screen
        this.gameObject.SetActive(false);

        // Destroys the loader created in Show, so Hide must only follow a Show.
        soundAssetBundleLoader.DestroyAssetBundle();

        AudioManager.Instance.PlayMenuBGM();
        BGManager.GetBgSceneController.gameObject.SetActive(true);
        BackKeyManager.Pop();

        System.GC.Collect();
    }

    public void showFinishGameClear()
    {
        PlayDataManager.Instance.gameStatus = GameSceneStatus.STATUS_GAME_CLEAR;
        SoundDataManager.Instance.PlayJingleClear (audioSrc);

        gameComponentController.finishGame();  // Stop scroll

        // The new-leader window opens only when gainedMonsterId is non-zero. Show reset it to 0,
        // so a non-zero value was set during this play. Both branches end in GoToGameClearScene.
        WindowManager.Create().OpenWindowScene("1605_0_3_FinishGameClearWindowScene", () =>
        {
            if(GameSceneDataManager.Instance.gainedMonsterId != 0)
            {
                WindowManager.Create().OpenWindowScene("1605_0_5_GetNewLeaderWindowScene", () =>
                {
                    GoToGameClearScene();
                });
            }
            else
            {
                GoToGameClearScene();
            }
        });

        int stageId = GameSceneDataManager.Instance.selectedUserMission.stage_id;
        IGAWorksManager.Instance.AdbrixTrackForClearStage( stageId );
    }

    public void showFinishGameOver()
    {
        PlayDataManager.Instance.gameStatus = GameSceneStatus.STATUS_GAME_OVER;
        SoundDataManager.Instance.PlayJingleFail (audioSrc);

        gameComponentController.finishGame();  // Stop scroll

        // After the game-over window closes, play moves to the continue scene rather than back to
        // the menu.
        WindowManager.Create().OpenWindowScene("1605_0_4_FinishGameOverWindowScene", () =>
        {
            NoEffectTransition transition = NoEffectTransition.Create(0.1f, 0.1f);
            SceneManager.Instance.PushSceneController("1605_2_GameContinueScene", transition);
        });
    }

    /// <summary>
    /// Button entry point. It plays the pause sound effect and then runs the shared logic that
    /// OnApplicationPause also uses.
    /// </summary>
    public void OnClickPauseBtn()
    {
        SoundDataManager.Instance.PlayPuaseBtnSE(this.pauseAudioSrc);
        OnClickPauseBtn2();
    }

    private void OnClickPauseBtn2()
    {
        if(paused)
        {
            return;
        }

        cover.SetActive(true);

        // The callbacks decide the outcome. Choosing give-up and confirming leaves for the stage
        // info scene. Any other choice calls Resume.
        WindowManager.Create().OpenWindowScene("1605_0_1_GamePauseWindowScene", () =>
        {
            if(GamePauseWindowSceneController.isClickGiveUp)
            {
                WindowManager.Create().OpenWindowScene("1605_0_2_GameGiveUpConfirmWindowScene", () =>
                {
                    if(GameGiveUpConfirmWindowSceneController.isClickOk)
                    {
                        // retire from mission
                        NoEffectTransition transition = NoEffectTransition.Create(0.1f, 0.1f);
                        // PopToTargetSceneController reports false when the stage info scene is
                        // not on the stack; in that case it is pushed instead.
                        if(!SceneManager.Instance.PopToTargetSceneController("1602_StageInfoScene", transition)) // from tutorial scene
                        {
                            SceneManager.Instance.PushSceneController("1602_StageInfoScene", transition);
                        }
                    }
                    else
                    {
                        Resume();
                    }
                });
            }
            else
            {
                Resume();
            }
        });

        // Applied right after the window request. It sets STATUS_PAUSE and paused, so a second
        // pause request is ignored while the window is up.
        Pause();
    }

    /// <summary>
    /// Sets the paused flag without touching the cover. The tutorial also calls this to freeze the
    /// game while a hint is shown.
    /// </summary>
    public void Pause()
    {
        PlayDataManager.Instance.gameStatus = GameSceneStatus.STATUS_PAUSE;

        gameComponentController.PauseGame();

        this.paused = true;
    }

    /// <summary>
    /// Clears the cover, the flag and the game status together. Any caller, pause window or
    /// tutorial, fully returns the screen to play.
    /// </summary>
    public void Resume()
    {
        PlayDataManager.Instance.gameStatus = GameSceneStatus.STATUS_PLAY;

        cover.SetActive(false);

        gameComponentController.ResumeGame();

        this.paused = false;
    }
    
    private void GoToGameClearScene()
    {
        NoEffectTransition transition = NoEffectTransition.Create(0.1f, 0.1f);
        SceneManager.Instance.PushSceneController("1605_1_GameClearScene", transition);
    }

    // TempGameClearBtn
    // デザインチェック、動作確認用
    public void OnClickTempGameClearBtn()
    {
        NoEffectTransition transition = NoEffectTransition.Create(0.1f, 0.1f);
        SceneManager.Instance.PushSceneController("1605_1_GameClearScene", transition);
    }

    // デザインチェック、動作確認用
    public void OnClickTempGameOverBtn()
    {
        NoEffectTransition transition = NoEffectTransition.Create(0.1f, 0.1f);
        SceneManager.Instance.PushSceneController("1605_2_GameContinueScene", transition);
    }
}
