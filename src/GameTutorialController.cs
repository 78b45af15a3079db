/*
 * Drives the one-time in-game tutorials for stages 1, 31 and 32. Show picks at most one tutorial
 * not yet done for the selected stage. With none, it disables the component and leaves camera drag
 * on. Otherwise Update runs a step machine that watches monster and item positions. When one
 * crosses a threshold, ShowTutorial pauses the game and the local pause flag, so Update stops
 * re-triggering while the hint is shown. The hint's completion callback calls ProceedNextStep,
 * which resumes. Reaching FINISHED saves the tutorial step, re-enables camera drag and disables
 * the component. A separate handler shows a one-time hint on stage 32 when an unime dies.
 */
using UnityEngine;
using System;

using System.Linq;

// チュートリアル進行表示を制御する。
// 書き方がかなり汚い。。。
public class GameTutorialController : MonoBehaviour
{
    public GameSceneController gameSceneController = null;
    public GameComponentController gameComponentController = null;
    public GameCameraController gameCameraController = null;
    public BackGroundController backGroundController = null;

    /// <summary>
    /// Indexed by (int)ItemType; slot 0 (NONE) is never filled, and a slot is set to null once its
    /// item has been explained or is not part of the current tutorial.
    /// </summary>
    private GameObject[] itemObjects = null;

    enum ItemType
    {
        NONE = 0,
        ENERGY_BALL,
        COIN,
        JAKI,
        MONS_PIECE, // stage31
        UNIME,      // stage32
    }

    enum Step
    {
        NONE = 0,
        WAIT_START,
        EXPLAIN_ITEMS,
        WAIT_START31,
        EXPLAIN_MONS_PIECE,
        WAIT_START32,
        EXPLAIN_UNIME,
        FINISHED,
    }

    Step step = Step.NONE;
    /// <summary>
    /// Update skips all work while true. It is set by PauseGame and cleared by ResumeGame, and
    /// starts true so nothing runs until Show has chosen a step.
    /// </summary>
    bool pause = true;
    TutorialStep tutorialStep = TutorialStep.NONE;

    /// <summary>
    /// An item is explained once its x is within this distance to the right of the camera. For
    /// example, with the camera at x 10 the trigger point is x 12.
    /// </summary>
    public float ITEM_EXPLAIN_OFFSET_X = 2.0f;
    public float UNIME_EXPLAIN_OFFSET_X = 4.5f;

    /// <summary>
    /// Keeps Update from running before Show decides whether this stage has a tutorial.
    /// </summary>
    void Start() // このスクリプトが実行されないように。async側から操作する。
    {
        enabled = false;
    }

    //-----------------------------------------------------------------------------
    // async側から Show(), Hide() する。
    //-----------------------------------------------------------------------------
    public void Show()
    {
        pause = true;

        int selectedStageIndex = GameSceneDataManager.Instance.selectedStageIndex;
        step = Step.NONE;
        // The checks run in order, and each needs a specific stage index. So at most one tutorial
        // is chosen, and a tutorial already saved as done is never repeated.
        if (!TutorialManager.HaveStepDone(TutorialStep.GAME_FIRST_STAGE) && selectedStageIndex == 1)
        {
            tutorialStep = TutorialStep.GAME_FIRST_STAGE;
            step = Step.WAIT_START;
        }
        else if (!TutorialManager.HaveStepDone(TutorialStep.GAME_MONS_PIECE) && selectedStageIndex == 31)
        {
            tutorialStep = TutorialStep.GAME_MONS_PIECE;
            step = Step.WAIT_START31;
        }
        else if (!TutorialManager.HaveStepDone(TutorialStep.GAME_UNIME) && selectedStageIndex == 32)
        {
            tutorialStep = TutorialStep.GAME_UNIME;
            step = Step.WAIT_START32;
        }

        var tutorialMode = step != Step.NONE;

        SetEnabled(tutorialMode);
        // Camera dragging is locked for the whole tutorial and unlocked again in ProceedNextStep
        // on FINISHED.
        gameCameraController.SetDragEnabled(!tutorialMode);

        if (!tutorialMode)
        {
            return;
        }

        itemObjects = null;

        pause = false;

        // Added on each Show that enters tutorial mode. OnUnimeDead checks the stage itself.
        backGroundController.onUnimeDead += OnUnimeDead;
    }

    public void Hide()
    {
        // Stops Update once hidden; Show enables it again on a tutorial stage.
        SetEnabled(false); // enable() でそのあと何か処理したいが、should use "behaviour.enabled = value;" とのことなので
    }

    void Update()
    {
        if (pause)
        {
            return;
        }

        // Read every frame, before the switch, because the WAIT_START steps wait for the front
        // monster to move past a point.
        GameObject monsterObj = gameComponentController.GetFrontMonster();

        // check current state
        switch (step)
        {
            case Step.WAIT_START:
                if(monsterObj != null)
                {
                    float spawnPosX = gameComponentController.spawnerController.transform.position.x;
                    // Starts the first-stage hint once the front monster is one unit past the
                    // spawner. For example, with the spawner at x -5 it triggers at x -4 or
                    // beyond.
                    if (monsterObj.transform.position.x >= spawnPosX + 1.0f)
                    {
                        ShowTutorial(() =>
                        {
                            TutorialImpl.ShowGameNavi1(() =>
                            {
                                GetItemObjects();
                                // The monster piece has its own tutorial on stage 31, so it is
                                // dropped here to keep it out of the first-stage item sequence.
                                itemObjects[(int)ItemType.MONS_PIECE] = null;

                                ProceedNextStep(Step.EXPLAIN_ITEMS);
                            });
                        });
                    }
                }
                break;

            case Step.EXPLAIN_ITEMS:
                {
                    // Items are explained left to right. Each pass picks the leftmost one not yet
                    // explained, and NONE means nothing is left to choose.
                    var itemType = ChooseLeftMostItem();
                    if (itemType == ItemType.NONE)
                    {
                        break;
                    }
                    GameObject item = itemObjects[(int)itemType];
                    if (item.transform.position.x <= gameCameraController.transform.position.x + ITEM_EXPLAIN_OFFSET_X)
                    {
                        // ball or coin or jaki to display
                        var onFinished = new System.Action(() =>
                        {
                            // Clearing the slot first lets the All check see whether this was the
                            // last item. If it was, the tutorial finishes; otherwise the loop
                            // continues with the next leftmost item.
                            itemObjects[(int)itemType] = null;

                            if(itemObjects.All((go)=> { return go == null; }))
                            {
                                ProceedNextStep(Step.FINISHED);
                            }
                            else
                            {
                                ProceedNextStep(Step.EXPLAIN_ITEMS);
                            }
                        });
                        ShowTutorial(() =>
                        {
                            switch (itemType)
                            {
                                case ItemType.ENERGY_BALL:
                                    TutorialImpl.ShowGameNaviEnergyBall(item, onFinished);
                                    break;

                                case ItemType.COIN:
                                    TutorialImpl.ShowGameNaviCoin(item, onFinished);
                                    break;

                                case ItemType.JAKI:
                                    TutorialImpl.ShowGameNaviJaki(item, onFinished);
                                    break;

                                default:
                                    break;
                            }
                        });
                    }
                }
                break;

            case Step.WAIT_START31:
                if (monsterObj != null)
                {
                    // On stages 31 and 32 the hint waits until the front monster reaches world x
                    // 0. The item lookup happens only then, so it sees the objects placed by that
                    // time.
                    if (monsterObj.transform.position.x >= 0)
                    {
                        GetItemObjects();
                        ProceedNextStep(Step.EXPLAIN_MONS_PIECE);
                    }
                }
                break;

            case Step.EXPLAIN_MONS_PIECE:
                {
                    GameObject item = itemObjects[(int)ItemType.MONS_PIECE];
                    if (item != null && item.transform.position.x <= gameCameraController.transform.position.x + ITEM_EXPLAIN_OFFSET_X)
                    {
                        ShowTutorial(() =>
                        {
                            TutorialImpl.ShowGameNaviMonsPiece(item, () =>
                            {
                                ProceedNextStep(Step.FINISHED);
                            });
                        });
                    }
                }
                break;

            case Step.WAIT_START32:
                if (monsterObj != null)
                {
                    if (monsterObj.transform.position.x >= 0)
                    {
                        GetItemObjects();
                        ProceedNextStep(Step.EXPLAIN_UNIME);
                    }
                }
                break;

            case Step.EXPLAIN_UNIME:
                {
                    GameObject item = itemObjects[(int)ItemType.UNIME];
                    // The unime uses its own, wider offset, so its hint can fire farther ahead of
                    // the camera than other items.
                    if (item != null && item.transform.position.x <= gameCameraController.transform.position.x + UNIME_EXPLAIN_OFFSET_X)
                    {
                        ShowTutorial(() =>
                        {
                            TutorialImpl.ShowGameNaviUnime(item, () =>
                            {
                                ProceedNextStep(Step.FINISHED);
                            });
                        });
                    }
                }
                break;
        }
    }

    // チュートリアル解説する中で一番左にあるアイテムを求める。
    ItemType ChooseLeftMostItem()
    {
        var leftMostItemType = ItemType.NONE;

        float minPosX= float.PositiveInfinity;

        // Includes NONE, whose slot is always null and so never chosen. With every slot null, the
        // result stays NONE.
        foreach (ItemType item in Enum.GetValues(typeof(ItemType)))
        {
            GameObject go = itemObjects[(int)item];
            if (go != null && go.transform.position.x < minPosX)
            {
                minPosX = go.transform.position.x;
                leftMostItemType = item;
            }
        }

        return leftMostItemType;
    }

    // チュートリアルで使用するアイテムオブジェクトを GameComponentController から取得する。
    void GetItemObjects()
    {
        // ItemType の数だけ配列を作る
        int itemTypeLength = Enum.GetNames(typeof(ItemType)).Length;
        // Replaces any earlier array, so slots nulled in a previous step are filled again from the
        // current field.
        itemObjects = new GameObject[itemTypeLength];

        itemObjects[(int)ItemType.ENERGY_BALL] = backGroundController.GetLeftMostGameObject(PrefType.TYPE_ENERGYBALL);
        itemObjects[(int)ItemType.COIN] = backGroundController.GetLeftMostGameObject(PrefType.TYPE_COIN);
        itemObjects[(int)ItemType.JAKI] = backGroundController.GetLeftMostGameObject(PrefType.TYPE_JAKI);
        itemObjects[(int)ItemType.MONS_PIECE] = backGroundController.GetLeftMostGameObject(PrefType.TYPE_KAKERA);
        itemObjects[(int)ItemType.UNIME] = backGroundController.GetLeftMostGameObject(PrefType.TYPE_UNIME);
    }

    /// <summary>
    /// Pauses before running the hint, so the game and Update are both frozen while it is on
    /// screen.
    /// </summary>
    void ShowTutorial(Action action)
    {
        PauseGame();
        action.Invoke();
    }

    /// <summary>
    /// Resumes before storing the step. This holds for every step, including FINISHED, so the game
    /// never stays paused after a tutorial ends.
    /// </summary>
    void ProceedNextStep(Step step)
    {
        ResumeGame();

        this.step = step;

        if (step == Step.FINISHED)
        {
            TutorialManager.SaveStepDone(tutorialStep);
            gameCameraController.SetDragEnabled(true);

            SetEnabled(false);
        }
    }

    void PauseGame()
    {
        gameSceneController.Pause();
        pause = true;
    }

    void ResumeGame()
    {
        gameSceneController.Resume();
        pause = false;
    }

    void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// Fires on any unime death, but only shows the hint on stage 32, and only until
    /// GAME_UNIME_DEAD is saved.
    /// </summary>
    void OnUnimeDead(UnimeController unimeController)
    {
        int selectedStageIndex = GameSceneDataManager.Instance.selectedStageIndex;
        if (!TutorialManager.HaveStepDone(TutorialStep.GAME_UNIME_DEAD) && selectedStageIndex == 32)
        {
            PauseGame();

            TutorialImpl.ShowGameNaviUnimeDead(() =>
            {
                TutorialManager.SaveStepDone(TutorialStep.GAME_UNIME_DEAD);
                ResumeGame();
            });
        }
    }

    /// <summary>
    /// Returns false only on stage 32 while the unime tutorial is still unfinished. Every other
    /// stage allows the command.
    /// </summary>
    public static bool CanUseWeatherCommand()
    {
        return !TutorialImpl.IsStage(32) || TutorialManager.HaveStepDone(TutorialStep.GAME_UNIME);
    }
}
