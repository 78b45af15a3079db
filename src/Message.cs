using System;

/// <summary>
/// Data record for one message between the player and a friend.
/// </summary>
public class Message {
	public string message;
	/// <summary>
	/// When the message was sent, in UTC; the bubble turns it into local time.
	/// </summary>
	public DateTime utcDate;
	/// <summary>
	/// True while the message is unread.
	/// </summary>
	public bool newFlg;
	/// <summary>
	/// The user who wrote the message.
	/// </summary>
	public int userId;

	public Message(string message, DateTime utcDate, bool newFlg, int userId) {
		this.message = message;
		this.utcDate = utcDate;
		this.newFlg = newFlg;
		this.userId = userId;
	}

	public override string ToString() {
		return string.Format("[Message message={0}, utcDate={1}, newFlg={2}, userId={3}]", message, utcDate, newFlg, userId);
	}
}
