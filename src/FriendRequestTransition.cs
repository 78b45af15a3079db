/*
 * Loads friend requests before a scene is shown and reports true to the completion callback on an
 * OK response, false otherwise.
 */
using UnityEngine;

public class FriendRequestTransition : SceneTransitioner {

	public override void Show(OnShowTransitionComplete onShowTransitionComplete) {
		FriendRequest request = new FriendRequest(response => {
			if(response.IsOk){
				onShowTransitionComplete(true);
			} else {
				onShowTransitionComplete(false);
			}
		});
		request.Load();
	}
}
