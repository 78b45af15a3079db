/*
 * Downloads master data in two stages: a master request, then one zip per master entry, each
 * unpacked into persistent storage. RequestMaster routes the response to a maintenance dialog, an
 * upgrade dialog or zip loading. Zip loading runs a download coroutine alongside a polling
 * coroutine, which reports percent progress until the download loop sets masterZipsHandled. Any
 * error dialog sets errorOccured, which sends the player to the opening scene once the loop ends.
 * Otherwise an app-version check chooses between the upgrade dialog and LoadMasterZipComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

public class MasterDataLoader : MonoBehaviour {
  public interface EventHandler {
    void LoadMasterZipComplete();

    void OnProgressLoadingMasterZip(int percent);

    void HideFukidashi();
  }

  /// <summary>
  /// Index-aligned with masterData.master. A null slot is an entry with no zip_url, and it counts
  /// as fully loaded in progress.
  /// </summary>
  private WWW[] masterZipWWWs;
  private EventHandler eventHandler;

  private bool errorOccured;
  /// <summary>
  /// Set after the download loop exits, whether by success or break; the poller keeps running until
  /// then.
  /// </summary>
  private bool masterZipsHandled;

  public void RequestMaster(EventHandler eventHandler) {
    this.eventHandler = eventHandler;
    this.errorOccured = false;

    // Network errors go straight back to the opening scene without a dialog; unlisted codes are
    // ignored.
    MasterRequest request = new MasterRequest((response) =>  {
        switch (response.errorCode) {
        case ErrorCode.OK:
          MasterData masterData = DataManager.Instance.masterData;
          if (masterData.maintenance) {
            StartCoroutine(ErrorDialog(LocalError.ErrorType.MAINTENANCE, () => {
                  Application.LoadLevel("1201_OpeningScene");
                }));
          } else {
            LoadMasterZipFiles();
          }
          break;
        case ErrorCode.NETWORK_ERROR:
          Application.LoadLevel("1201_OpeningScene");
          break;
        case ErrorCode.OTHER_ERROR:
          StartCoroutine(ErrorDialog(LocalError.ErrorType.NEW_VERSION,
            () => Application.OpenURL(EnvironmentConstant.kStoreUrl)));
          break;
        default:
          break;
        }
    });

    request.Load(false);
  }

  private void LoadMasterZipFiles() {
    // Reset before both coroutines start, so the poller waits for fresh requests instead of
    // reading a previous run's array.
    masterZipWWWs = null;
    masterZipsHandled = false;
    StartCoroutine(DoLoadMasterZipFiles());
    StartCoroutine(PollingMasterZipLoadingProgress());
  }

  private IEnumerator DoLoadMasterZipFiles() {
    MasterData masterData = DataManager.Instance.masterData;

    // All requests start up front, so downloads run in parallel while this loop handles them in
    // order.
    CreateMasterZipWWWs(masterData);

    for (int i = 0; i < masterData.master.Count; i++) {
      MasterZip masterZip = masterData.master[i];
      WWW www = masterZipWWWs[i];
      if (www == null)
        continue;

      yield return www;

      // A 304 or an empty body skips the entry without touching files or the saved version.
      int statusCode = WWWHelper.ExtractStatusCode(www);

      //304: 変更が無い 400クライアント側の間違い 500：サーバー側の問題

      if (statusCode == (int)WWWHelper.StatusCode.NOT_MODIFIED || www.bytes.Length == 0)
        continue;

      // Any other non-OK status stops the loop, leaving later entries unprocessed.
      if (statusCode != (int)WWWHelper.StatusCode.OK) {
        if (string.IsNullOrEmpty(www.error) == false) {
          Debug.LogError("WWW error=" + www.error);
          yield return StartCoroutine(ErrorDialog(LocalError.ErrorType.DOWNLOAD_FAILED));
        }else{
          Debug.LogError("Http response code not ok: " + statusCode + ", text=" + www.text);
          yield return StartCoroutine(ErrorDialog(LocalError.ErrorType.NETWORK_ERROR));
        }
        break;
      }

      // The version becomes part of file paths here and in GetHeaderLocalPath, so unsafe names are
      // rejected.
      if (!IsPlainFileName(masterZip.version)) {
        Debug.LogError("Invalid master version: " + masterZip.version);
        yield return StartCoroutine(ErrorDialog(LocalError.ErrorType.IO_ERROR));
        break;
      }

      if(NotEnoughStorage(masterData.master[i])){
        yield return StartCoroutine(ErrorDialog(LocalError.ErrorType.NOT_ENOUGH_STORAGE));
        break;
      }

      byte[] data = www.bytes;

      string zipPath = Application.temporaryCachePath + "/" + masterData.master[i].version + ".zip";

      if (Directory.Exists(Application.temporaryCachePath) == false) {
        bool succ = true;
        try {
          Directory.CreateDirectory(Application.temporaryCachePath);
        } catch (Exception e) {
          Debug.LogError("CreateDirectory failed: " + e);
          succ = false;
        }
        if (!succ) {
          yield return StartCoroutine(ErrorDialog(LocalError.ErrorType.IO_ERROR));
          break;
        }
      }

      // The zip is staged in the temporary cache, extracted into persistent storage, then deleted.
      File.WriteAllBytes(zipPath, data);

      // Notice: WWW.responseHeadersはUnity 4.1.2以上で対応。
      Dictionary<string, string> responseHeaders = www.responseHeaders;

      string exportLocation = Application.persistentDataPath;
      bool zipFinished = false;
      // UnzipAsync invokes the callback before it returns, so the wait loop below ends on its
      // first check.
      UnzipAsync(zipPath, exportLocation, () => zipFinished = true);
      while (!zipFinished) {
        yield return new WaitForSeconds(0.1f);
      }

      File.Delete(zipPath);

      // The version and headers are saved only after extraction succeeds, so a failed entry keeps
      // the previous headers for the next request.
      PlayerPrefs.SetString("PREF_KEY_MASTER_VER", masterData.master[i].version);
      PlayerPrefs.Save();

      WWWHelper.SaveHeadersToPath(GetHeaderLocalPath(masterZip), responseHeaders);
    }
    masterZipsHandled = true;

    if (errorOccured) {
      Application.LoadLevel("1201_OpeningScene");
    } else if (IsInvalidAppliVersion()) {
      ShowUpgrade();
    } else {
      eventHandler.LoadMasterZipComplete();
    }
  }

  void UnzipAsync(string zipPath, string exportLocation, Action onFinished) {

    ZipUtil.Unzip(zipPath, exportLocation);
    onFinished.Invoke();

  }

  private void CreateMasterZipWWWs(MasterData masterData) {
    masterZipWWWs = new WWW[masterData.master.Count];

    for (int i = 0; i < masterData.master.Count; i++) {
      MasterZip masterZip = masterData.master[i];
      // Saved headers are read only for safe version names; otherwise the request headers are
      // built from an empty set.
      Dictionary<string, string> responseHeaders = IsPlainFileName(masterZip.version)
        ? WWWHelper.LoadHeadersFromPath(GetHeaderLocalPath(masterZip))
        : new Dictionary<string, string>();
      Dictionary<string, string> headers = WWWHelper.CreateHttpRequestHeadersFromPreviousHeaders(responseHeaders);

      string requestUrl = masterData.master[i].zip_url;

      // No diff: nothing to download for this entry.
      masterZipWWWs[i] = requestUrl == null ? null : new WWW(requestUrl, null, headers);
    }
  }

  /// <summary>
  /// Sums per-request progress, from 0 up to the request count. For example, three entries with one
  /// null and two at 0.5 give 2.0.
  /// </summary>
  private float CalcMasterZipLoadingProgress() {
    float per = 0;
    foreach (var www in masterZipWWWs) {
      per += www == null ? 1f : www.progress;
    }
    return per;
  }

  private void ReleaseMasterZipWWWs() {
    foreach (var www in masterZipWWWs) {
      if (www != null) www.Dispose();
    }
    masterZipWWWs = null;
  }

  private IEnumerator PollingMasterZipLoadingProgress() {
    while (masterZipWWWs == null) {
      yield return new WaitForSeconds(0.2f);
    }
    float finishPer = masterZipWWWs.Length;
    float prev = -1.0f;
    // Runs until progress reaches the count and the download loop has exited. With 2.0 of 3, it
    // reports (int)(200/3) = 66.
    while (prev < finishPer || !masterZipsHandled) {
      yield return new WaitForSeconds(0.2f);
      float per = CalcMasterZipLoadingProgress();
      if (prev != per) {
        prev = per;
        eventHandler.OnProgressLoadingMasterZip((int) (per * 100 / finishPer));
      }
    }

    // Disposed here rather than in the download loop, because the poller reads their progress
    // until it stops.
    ReleaseMasterZipWWWs();

    eventHandler.HideFukidashi(); // ready to start
  }

  private bool NotEnoughStorage(MasterZip masterZip){
    // Needs twice the zip size, rounded up to kilobytes: 1,500 bytes gives (3000+1023)/1024 = 3
    // KB. Free space must exceed this.
    long requireKb = (masterZip.file_size*2 + 1024-1) / 1024;
    long freeKb = MMHardwareUtilPlugin.freeSizeKB(Application.persistentDataPath);

    return freeKb <= requireKb;
  }

  private static string GetHeaderLocalPath(MasterZip masterZip) {
    return Application.persistentDataPath + "/" + masterZip.version + ".headers";
  }

  /// <summary>
  /// Rejects empty names, invalid file-name characters and both slash kinds, so the value stays a
  /// single path component.
  /// </summary>
  private static bool IsPlainFileName(string name) {
    return !string.IsNullOrEmpty(name)
      && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
      && name.IndexOf('/') < 0
      && name.IndexOf('\\') < 0;
  }


  private bool IsInvalidAppliVersion() {
    MasterData masterData = DataManager.Instance.masterData;
    return masterData.required_appli_version > Const.MASTER_DATA_APPLI_VERSION;
  }

  private void ShowUpgrade() {
    StartCoroutine(ErrorDialog(LocalError.ErrorType.NEW_VERSION, () => {
          Application.OpenURL(EnvironmentConstant.kStoreUrl);
        }));
  }

  /// <summary>
  /// Marks the run as failed and shows a one-button window. It waits each frame until the window is
  /// confirmed, pauses 0.4 seconds, then runs the optional action.
  /// </summary>
  private IEnumerator ErrorDialog(LocalError.ErrorType err, Action action = null) {
    errorOccured = true;
    
    ConfirmWindowManager confirmWindowManager = ConfirmWindowManager.Create();
    
    String title = LocalError.GetErrorTitle(err);
    String message = LocalError.GetErrorMessage(err);

    confirmWindowManager.SetOptions(title, message, false);

    bool ok = false;
    confirmWindowManager.Open((v) => {
        ok = true;
      });

    while (!ok) {
      yield return null;
    }

    yield return new WaitForSeconds(0.4f);

    if (action != null) {
      action();
    }
  }
}
