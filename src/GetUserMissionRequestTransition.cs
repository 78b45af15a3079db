/*
 * Runs a user mission request before a scene is shown and passes whether the response was OK to
 * the completion callback.
 */
using UnityEngine;

public class GetUserMissionRequestTransition : SceneTransitioner {
	public override void Show(OnShowTransitionComplete onShowTransitionComplete) {
		var request = new GetUserMissionRequest((response) => {
			if(response.IsOk) {
				onShowTransitionComplete(true);
			} else {
				onShowTransitionComplete(false);
			}
		});
		request.Load();
	}
}
