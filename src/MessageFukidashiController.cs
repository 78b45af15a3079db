/*
 * Drives one speech bubble with its avatar, message text and timestamp. EnableDisplay shows or
 * hides all its parts together, and SetMessage shifts the UTC time to local time and formats it
 * with a localised pattern.
 */
using System;
using UnityEngine;

public class MessageFukidashiController : MonoBehaviour {

// ---------------------------------------------------
// instance member
// ---------------------------------------------------

    public UITexture texture;
    public UISprite fukidashiSprite;
    public UILabel messageLabel;
    public UILabel dateLabel;

// ---------------------------------------------------
// instance method
// ---------------------------------------------------

    public void EnableDisplay(bool value) {
        // The avatar is hidden by setting its alpha to zero rather than by disabling it.
        texture.color = new Color(1, 1, 1, value ? 1 : 0);
        fukidashiSprite.enabled = value;
        messageLabel.enabled = value;
        dateLabel.enabled = value;
    }

    public void SetMessage(string message, DateTime utcDate) {
        TimeZone currentTimeZone = TimeZone.CurrentTimeZone; 
        // Uses the offset in effect now, not the one at the message's date, so a message from
        // before a daylight-saving change is shifted by the current offset.
        TimeSpan utcOffset = currentTimeZone.GetUtcOffset(DateTime.Now);
        DateTime localDate = utcDate + utcOffset;

        string format = MasterManager.Instance.stringMaster.GetStringByStringKey("TXT_MESSAGE_DATE_FORMAT");
        messageLabel.text = message;
        dateLabel.text = localDate.ToString(format);
    }    
}
