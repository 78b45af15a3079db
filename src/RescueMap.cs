using System.Collections;
using UnityEngine;

/// <summary>
/// The world map of the rescue. The countries whose monsters the player has rescued are lit, and
/// the country of the monster to rescue now can blink. Each country is the child sprite named
/// like its flag, "country_" and its id.
/// </summary>
public class RescueMap : MonoBehaviour {
	private static readonly Color kRescuedColor = new Color(1f, 0.8f, 0.2f, 1f);
	private const int kBlinkCount = 6;
	private const float kBlinkWait = 0.2f;

	private int targetCountry;

	public void SetAreaMap(AreaMap areaMap) {
		foreach (var area in areaMap.areas) {
			foreach (var countryId in area.country_ids) {
				var sprite = GetCountrySprite(countryId);
				if (sprite != null) {
					sprite.color = kRescuedColor;
				}
			}
		}
	}

	public void SetRescueTarget(User user) {
		targetCountry = user.country;
	}

	/// <summary>
	/// The target's country blinks three times, then stays shown.
	/// </summary>
	public void StartBlink() {
		StartCoroutine(Blink(GetCountrySprite(targetCountry)));
	}

	private IEnumerator Blink(UISprite sprite) {
		if (sprite == null) {
			yield break;
		}
		for (var i = 0; i < kBlinkCount; i++) {
			sprite.enabled = !sprite.enabled;
			yield return new WaitForSeconds(kBlinkWait);
		}
		sprite.enabled = true;
	}

	private UISprite GetCountrySprite(int countryId) {
		var country = transform.Find("country_" + countryId);
		return country == null ? null : country.GetComponent<UISprite>();
	}
}
