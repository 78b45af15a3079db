/*
 * Friend checks for a user ID against the logged-in user and the friendUsers and requestingUsers
 * lists in DataManager. A request can be sent only when the target is not the user themself, not a
 * friend and not already in requestingUsers.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserHelper {
	public static bool CanSendFriendRequest (int targetUserId) {
		return IsSelf (targetUserId) == false 
			&& IsFriend(targetUserId) == false 
			&& IsRequestingFriend(targetUserId) == false;
	}

	public static bool IsSelf (int targetUserId) {
		int myUserId = DataManager.Instance.myUserData.user.user_id;
		return targetUserId == myUserId;
	}

	public static bool IsFriend (int targetUserId) {
		return IsUserIdExists (DataManager.Instance.friendUsers, targetUserId);
	}

	public static bool IsRequestingFriend (int targetUserId) {
		return IsUserIdExists (DataManager.Instance.requestingUsers, targetUserId);
	}

	/// <summary>
	/// Linear scan that returns at the first matching ID, and false for an empty list.
	/// </summary>
	static bool IsUserIdExists (List<User> list, int userId) {
		foreach (var listUser in list) {
			if (listUser.user_id == userId) {
				return true;
			}
		}
		return false;
	}
}
