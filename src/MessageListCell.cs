/*
 * List cell for one chat message that holds one bubble per UserType. SetData shows only the
 * sender's bubble and fills it; avatars come from the scene controller when the cell is filled, or
 * later through SetPhotoImage.
 */
using UnityEngine;

public class MessageListCell : AbstractListCell {

	// ---------------------------------------------------
	// instance member
	// ---------------------------------------------------

    public enum UserType {
        SELF,
        FRIEND,
    }

    /// <summary>
    /// Indexed by UserType, so slot 0 is SELF and slot 1 is FRIEND; it needs at least two entries.
    /// </summary>
    public MessageFukidashiController[] fukidashis;

	// ---------------------------------------------------
	// override
	// ---------------------------------------------------

    public override void SetData(object data, int index) {
        Message message = (Message)data;
        // A message from the logged-in user's id is SELF; any other id is FRIEND.
        UserType userType = GetUserType(message.userId);

        for (int i = 0; i < fukidashis.Length; i++) {
            fukidashis[i].EnableDisplay(i == (int)userType);
        }

        fukidashis[(int)userType].SetMessage(message.message, message.utcDate);

        // The cast gives null for any other controller type, and then the photo is skipped.
        MessageListController messageListController = adapter.controller as MessageListController;
        if (messageListController != null) {
            SetPhotoImage(userType, messageListController.SceneController.GetUserTexture(userType));
        }
    }

    private UserType GetUserType(int userId) {
        User user = DataManager.Instance.myUserData.user;
        if (user.user_id == userId) {
            return UserType.SELF;
        } else {
            return UserType.FRIEND;
        }
    }

    public void SetPhotoImage(UserType userType, Texture2D texture) {
        // A null texture is ignored, leaving whatever texture the bubble already has.
        if (texture != null) {
            fukidashis[(int)userType].texture.mainTexture = texture;
        }
    }
}
