/*
 * Builds and runs one confirmation or message dialog per manager object. Create makes the manager;
 * SetOptions or SetUpMessageDialog stores the content and dialog kind; Open loads the dialog
 * scene, hands that content to its ConfirmWindowController and shows it. OnClickOK records the
 * choice, Close asks the controller to hide, and when the close animation ends
 * OnCompleteCloseWindowScene destroys the dialog and the manager and passes whether OK was clicked
 * to the stored callback. The inherited locked flag is set while the scene loads and while
 * closing, so Open or Close calls made meanwhile are only logged.
 */
using UnityEngine;


// 確認用ダイアログ
// OK/CANCELのダイアログ表示が可能
// メッセージだけを表示する場合は、ConfirmWindowType.NORMALで行ったらOK

public class ConfirmWindowManager : WindowManager {

	// ウィンドウ固定サイズで表示するためのパラメータ群
	public const int DEFAULT_MESSAGE_WINDOW_WIDTH = 400;
	public const int DEFAULT_MESSAGE_WINDOW_HEIGHT = 300;
	private const int FONT_WIDTH = 12;
	private const int FONT_HEIGHT = 60;
	private const int FONT_MERGIN_W = 40;
	private const int FONT_MERGIN_H = 20;
	
	// コールバック用のデリゲート
	public delegate void OnConfirmed(bool ok);
	OnConfirmed _onConfirmed = null;
    static readonly char[] NEW_LINE = { '\n' };

	// ローディングウィンドウが画面に見えている間に制御を返して
	// ローディングシーンを強制的に殺すケースがあるのであらかじめシーンを読んで開けるのを待つ
	SceneInfo _targetSceneInfo;

	// ダイアログのタイプ　OK/NG 文字のみ
	enum DialogType {OK_CANCEL, MESSAGE};
	DialogType _dialogType;

	// OK/CANCELダイアログ
	string _title;
	string _message;
	bool _useCancel;
	
	// 文字のみダイアログ座標
	int _dialogX;
	int _dialogY;
	int _dialogWidth;
    int _dialogHeight;

	public ConfirmWindowType confirmWindowType;
	bool _clickedOk;

    /// <summary>
    /// Matches any character that is not an ASCII letter or digit; CalcStringWidth replaces each
    /// match with three asterisks so such characters count triple, e.g. "OK!" measures 2 + 3 = 5.
    /// </summary>
    static readonly System.Text.RegularExpressions.Regex kFullWidthChar = new System.Text.RegularExpressions.Regex(@"([^A-Za-z0-9])");

    /// <summary>
    /// ウィンドウの生成
    /// </summary>
    /// <returns>The create.</returns>
	public static ConfirmWindowManager Create()
	{
		GameObject go = new GameObject("ConfirmWindowManager");
		ConfirmWindowManager manager = go.AddComponent<ConfirmWindowManager>();

		manager.confirmWindowType = ConfirmWindowType.NORMAL;

		return manager;
	}

	// OK/CANCELダイアログオプション設定
	public void SetOptions(string title, string message, bool useCancel)
	{
		_dialogType = DialogType.OK_CANCEL;

		this._title = title;
		this._message = message;
		this._useCancel = useCancel;
	}

	// メッセージダイアログ設定
	void SetUpMessageDialog(string message, int x, int y, int width = DEFAULT_MESSAGE_WINDOW_WIDTH, int height = 400) 
	{
		_dialogType = DialogType.MESSAGE;
		_message = message;
		_dialogX = x;
        _dialogY = y;
        _dialogWidth = width;
        _dialogHeight = height;
    }

    // OKボタンのみのダイアログを表示 文字サイズによってはみ出ます
    public static void ShowMessageDialog(string message, System.Action onConfirmed)
    {
        ShowMessageDialog(message, 0, 0, onConfirmed);
    }

    private static int CalcStringWidth(string line)
    {
        return kFullWidthChar.Replace(line, "***").Length;
    }

    // OKボタンのみのダイアログを表示
    public static void ShowMessageDialog(string message, int x, int y, System.Action onConfirmed)
    {
        // ダイアログサイズを自動で決める
        string[] lines = message.Split(NEW_LINE);
        int line_n = lines.Length;
        // Split returns at least one line, so Max always has input; e.g. lines of widths 10 and 5
        // give w = 12 * 10 + 40 * 2 = 200 and h = 60 * 2 + 40 = 160.
        int width_char = System.Linq.Enumerable.Max(
            System.Linq.Enumerable.Select(lines, line => CalcStringWidth(line))
            );
        int w = FONT_WIDTH * width_char + FONT_MERGIN_W * 2;
        int h = FONT_HEIGHT * line_n + FONT_MERGIN_W;

        ShowMessageDialog(message, x, y, w, h, onConfirmed);
    }

    // メッセージ用のダイアログ
    public static void ShowMessageDialog(string message, int x, int y, int width, int height, System.Action onConfirmed) 
	{
		ConfirmWindowManager manager = Create();

		manager.SetUpMessageDialog(message, x, y, width, height);
        // The OK result is dropped; onConfirmed, if given, runs after the dialog has closed.
        manager.Open((bool ok) =>
            {
                if (null != onConfirmed)
                {
                    onConfirmed();
                }
            }
        );
	}
	
	// ダイアログを開く
	public void Open(OnConfirmed onConfirmed=null)
	{
		if(locked == false)
		{
		    locked = true;

		    _onConfirmed = onConfirmed;


		    // The callback runs once the scene is loaded, and locked stays set until then, so a
		    // second Open in between is ignored.
		    SceneManager.Instance.LoadSceneWithoutCache("0102_ConfirmWindowScene", delegate(SceneInfo sceneInfo) {  // キャッシュ無しで確実に読む

				_targetSceneInfo = sceneInfo;

				ConfirmWindowController controller = (ConfirmWindowController)sceneInfo.controller;
			
				// Whichever setter ran last decides the kind; with neither called, the default
				// enum value OK_CANCEL applies.
				switch(_dialogType) {
				case DialogType.OK_CANCEL: 
					controller.SetOptions(_title, _message, _useCancel);
					break;
				case DialogType.MESSAGE:
					controller.SetUpMessageDialog(_message, _dialogX, _dialogY, _dialogWidth, _dialogHeight);
					break;
				}

				controller.windowManager = this;
				controller.Show();

				locked = false;
			});
		}
		else 
		{
			Debug.Log("[ATTENTION] WindowManager is locked !!");
		}
	}
	
	// OKボタン押した時の処理
	public void OnClickOK()
	{
		_clickedOk = true;
	}
	
	// ダイアログを閉じる
	public void Close() 
	{
		if(locked == false) 
		{
			// locked stays set until OnCompleteCloseWindowScene, so repeated Close calls during
			// the close animation are only logged. _targetSceneInfo is set only in Open's load
			// callback, so Close must follow it.
			locked = true;
            
			_targetSceneInfo.controller.Hide();
        }
		else 
		{
			Debug.Log("[ATTENTION] WindowManager is locked !!");
		}
	}

	// ネットワーク通信の際に、エラーが発生した場合の処理
	public static void ShowNetworkError(string error, System.Action done)
	{
		// The title is looked up by key, and the dialog gets no cancel button.
		StringMaster stm = MasterManager.Instance.stringMaster;

		ConfirmWindowManager manager = ConfirmWindowManager.Create();
		manager.SetOptions(stm.GetStringByStringKey("Network error"), 
		                                          error, 
		                                          false);
		manager.Open((bool ok) =>
             { 
                if (null != done)
                {
                    done();
                }
             }
        );
	}
	
	// ウィンドウ閉じアニメーションの終了時に
	public override void OnCompleteCloseWindowScene()
	{
	    Destroy(_targetSceneInfo.controller.gameObject);
	    locked = false;
	    
	    
	    // 自ゲームオブジェクト消去
	    Destroy(this.gameObject);
		
		// コールバック
		if(_onConfirmed != null) {
			// _clickedOk stays false unless OnClickOK was called, so closing without it reports
			// false; clearing the field makes the callback fire once.
			_onConfirmed(_clickedOk);
			_onConfirmed = null;
		}
	}
	
}
