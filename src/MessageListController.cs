/*
 * List controller that carries the chat window it belongs to, which its cells use to fetch avatar
 * textures; selecting a cell does nothing.
 */
using UnityEngine;

public class MessageListController : AbstractListController {

	// ---------------------------------------------------
	// public properties
	// ---------------------------------------------------

    public FriendMessageWindowSceneController SceneController {
        get;
        set;
    }

	// ---------------------------------------------------
	// override
	// ---------------------------------------------------
    
    public override void OnSelectedData(object data) {
    }
}
