/*
 * Loading-screen transition for the collection screen. Show stores the callback and loads a
 * collection request through DataManager, with this object as its delegate. When the response
 * arrives, the callback receives true only for an OK status. Hide just invokes its callback, and
 * closing destroys the object.
 */
using UnityEngine;

// 
// Librarian用ロード画面演出用クラス
//   ロード画面の演出制御はここで行うと良いです。
// 
public class CollectionRequestTransition : RequestDelegate, AbstractTransition {
	private OnShowTransitionComplete onShowTransitionComplete;

	public void OnTransitionClosed() {
        GameObject.Destroy(gameObject);
    }

    // ロード画面を開く
    public void Show(OnShowTransitionComplete onShowTransitionComplete) {
		this.onShowTransitionComplete = onShowTransitionComplete;
		CollectionRequest request = new CollectionRequest();
		request.requestDelegate = this;
		DataManager.Instance.Load(request, true);
    }

    // ロードリクエスト完了
    public override void OnRequestComplete(AbstractRequest request, ErrorCode errorCode) 
    {
		RequestType requestType = request.requestType;
		switch( requestType )
		{		
			// Only COLLECTION responses reach the stored callback; any other request type is
			// ignored.
			case RequestType.COLLECTION:
				// 図鑑取得リクエスト
				onShowTransitionComplete( errorCode == ErrorCode.OK );
				break;
		}
    }

	// ロード画面を落とす
	public void Hide(OnHideTransitionComplete onHideTransitionComplete) {
		if (onHideTransitionComplete != null) onHideTransitionComplete();
    }

}
