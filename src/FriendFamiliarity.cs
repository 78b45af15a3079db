/*
 * Derives friendship familiarity figures from a FriendDetail: a cap chosen by level, and each
 * side's hearts clamped to that cap.
 */
using UnityEngine;

/**
 * フレンド親密度
 */
public class FriendFamiliarity {

	public readonly int level;
	public readonly int max;
	public readonly int myHeartClamped;
	public readonly int friendHeartClamped;

	private FriendFamiliarity(
		int level,
		int max,
		int myHeartClamped, int friendHeartClamped
	) {
		this.level = level;
		this.max = max;
		this.myHeartClamped = myHeartClamped;
		this.friendHeartClamped = friendHeartClamped;
	}

	public static FriendFamiliarity CalculateFromFriendDetail(FriendDetail userDetail) {
		int max;
		// Level 1 caps at 50 and any other level at 150; for example, level 1 with heart_me 100
		// gives myHeartClamped 50.
		switch (userDetail.level) {
		case 1: max = 50; break;
		case 2: max = 150; break;
		default: max = 150; break;
		}

		var myHeart = Mathf.Min(max, userDetail.heart_me);
		var friendHeart = Mathf.Min(max, userDetail.heart_friend);

		return new FriendFamiliarity(
			userDetail.heart, max,
			myHeart, friendHeart
		);
	}
}
