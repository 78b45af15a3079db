/*
 * Shows one equipment slot. It toggles the locked and unlocked child objects, uses an on or off
 * background sprite for selection, and leaves the button clickable only when the slot is unlocked
 * and not selected.
 */
using UnityEngine;

public class EquipmentButton : MonoBehaviour {
    public UISprite bgSprite;
    public GameObject locked;
    public GameObject unlocked;
    public GameObject newBadge;

    public void SetState(bool isLocked, bool isSelected) {
        locked.SetActive(isLocked);
        unlocked.SetActive(!isLocked);

        bgSprite.spriteName = isSelected ? "btn_wear_on" : "btn_wear_off";
        CommonButton.SetEnable(gameObject, !isLocked && !isSelected);
    }

    public void ShowNewBadge(bool value) {
        // The badge is optional, so a null reference is skipped.
        if (newBadge != null) {
            newBadge.SetActive(value);
        }
    }
}
