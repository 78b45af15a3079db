/*
 * Shows a stage preview. Show fades the screen to black at once and asks the background controller
 * to build the background. In the callback, it fades back in, spawns the boss with sound effects
 * off and starts both camera controllers. Hide destroys the boss, stops both cameras and deletes
 * the background.
 */
using UnityEngine;

public class StagePreviewComponentController : MonoBehaviour {
	/** カメラのgameObject */
	public GameObject tk2dCam;
	/** 背景生成の責務を持つ */
	public BackGroundController backGroundController;
	/** フェードインアウト */
	public FadeController fader;
  /** プレビューボスのプレハブ */
  public GameObject BossPrefab;
  private GameObject bossGO;

  public void Show()
  {

      fader.fade(0.0f, new Color(0,0,0,0), new Color(0,0,0,1));
      System.Action action = delegate {
          fader.fade(0.2f, new Color(0,0,0,1), new Color(0,0,0,0));
          bossGO = Instantiate (BossPrefab) as GameObject;
          bossGO.transform.parent = gameObject.transform;
          bossGO.GetComponent<BossController>().IsSeEnable = false;
          tk2dCam.GetComponent<GameCameraController> ().StartCamera ();
          tk2dCam.GetComponent<GameCameraParallaxController> ().StartCamera ();
      };
      backGroundController.MakeBackGround (action);
  }

  public void Hide()
  {
      Destroy(bossGO);
      tk2dCam.GetComponent<GameCameraController> ().EndCamera ();
      tk2dCam.GetComponent<GameCameraParallaxController> ().EndCamera ();
      backGroundController.DeleteBackGround();
  }
}
