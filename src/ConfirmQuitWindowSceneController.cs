/*
 * Runs the quit-confirmation window. Show places a banner ad at bannerCenter's screen point and
 * makes the back key act as cancel. Hide undoes both and notifies the window manager. OK quits the
 * app.
 */
using UnityEngine;

public class ConfirmQuitWindowSceneController : AbstractWindowController {
  public static bool IsEnabled {get; private set;}
  public GameObject container;
  public Transform bannerCenter;
  public Camera camera;

  private AdDisplayer adDisplayer;

  public override void Show() {
    IsEnabled = true;
    adDisplayer = AdDisplayer.Create();
    adDisplayer.ShowMBanner(EnvironmentConstant.BANNER_QUIT_PUBLISHER_ID, CameraHelper.CalcScreenPositionFromWorld(camera, bannerCenter.position),  new Vector2(0.5f, 0.5f));
    // Pushed here and popped in Hide, so each Show needs exactly one Hide to keep the back-key
    // stack balanced.
    BackKeyManager.Push(delegate {
      onClickCancelBtn();
    });
  }

  public override void Hide() {
    adDisplayer.RemoveBanner();
    Destroy(adDisplayer.gameObject);
    BackKeyManager.Pop();

    windowManager.OnCompleteCloseWindowScene();
    windowManager = null;
    container = null;
    IsEnabled = false;
  }

  public void onClickCancelBtn() {
    // Hide clears windowManager, so a cancel after closing does nothing.
    if (windowManager != null) windowManager.CloseWindowScene();
  }

  public void onClickOkBtn() {
    Application.Quit();
  }
}
