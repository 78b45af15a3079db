/*
 * Scene wrapper around the stage preview. Show starts the preview on the object named
 * StagePreviewComponent, stops the menu music, hides the background scene and keeps the back
 * button disabled for 0.6 seconds. Hide reverses each of these, records the stage preview as the
 * departure scene and pops the back key handler that Show pushed.
 */
using System.Collections;
using UnityEngine;

public class StagePreviewSceneController : AbstractController {

	public UIButton backBtn;

	public override void Show()
  {
      gameObject.SetActive(true);

      //ステージプレビューComponentの取得
      GameObject stagePreviewComponentObj = GameObject.Find ("StagePreviewComponent");
      var stagePreviewComponentController = stagePreviewComponentObj.GetComponent<StagePreviewComponentController>();
      stagePreviewComponentController.Show();

      // BGM
      AudioManager.Instance.StopMenuBGM ();

      //ボタンは表示アニメーションが終わるまで非アクティブ
      backBtn.isEnabled = false;

      StartCoroutine(DoShow());

      BGManager.GetBgSceneController.gameObject.SetActive(false);

      BackKeyManager.Push (delegate() {
          OnClickBackBtn();
      });
  }

	private IEnumerator DoShow()
  {
      //表示アニメーションが終わるまで非アクティブなのを解除
      yield return new WaitForSeconds (0.6f);
      backBtn.isEnabled = true;

  }

  public override void Hide()
  {
      BackKeyManager.Pop ();

      GameSceneDataManager.Instance.departureScene = DepatrureScene.SCENE_STAGE_PREVIEW;
      //ステージプレビューComponentの取得
      GameObject stagePreviewComponentObj = GameObject.Find ("StagePreviewComponent");
      var stagePreviewComponentController = stagePreviewComponentObj.GetComponent<StagePreviewComponentController>();
      stagePreviewComponentController.Hide();

      // BGM
      AudioManager.Instance.PlayMenuBGM ();

      gameObject.SetActive(false);

      BGManager.GetBgSceneController.gameObject.SetActive(true);
    }

  /**
   * Back ボタン押下時
   */
  public void OnClickBackBtn ()
  {
      backBtn.isEnabled = false; //連打防止

      //前の画面に戻る
      var transition = NoEffectTransition.Create (0.1f, 0.1f);
      SceneManager.Instance.PopSceneController (transition, null);
  }
}
