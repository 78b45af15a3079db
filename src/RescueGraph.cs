/*
 * Draws rescue progress for each area. A sprite fill and a label show how many of the area's
 * countries are in its country_ids, out of the maximum that areaMaster gives for that area.
 */
using UnityEngine;

/**
 * レスキュー獲得数グラフの始末
 */
public class RescueGraph : MonoBehaviour {

	public UISprite[] sprites;
	public UILabel[] labels;

	public void Start() {
		// 一度すべてを0にしてから、そこからのアニメーションとする
		foreach (var sprite in sprites) {
			sprite.fillAmount = 0;
		}

		for (var i = 0; i < labels.Length; i++) {
			SetLabel(i + 1, 0);
		}
	}

	public void SetAreaMap(AreaMap areaMap) {
		foreach (var area in areaMap.areas) {
			var count = area.country_ids.Count;
			// For example, 3 of 12 countries gives a fill of 0.25 and the label 3/12; area IDs
			// start at 1, so area 1 uses index 0.
			var fillAmount = (float)count / (float)MasterManager.Instance.areaMaster.GetCountryMaxByAreaID(area.area_id);

			var sprite = sprites[area.area_id - 1];

			sprite.fillAmount = fillAmount;

			SetLabel(area.area_id, count);
		}
	}

	/**
	 * ラベルのテキストをセットする
	 */
	private void SetLabel(int area_id, int count) {
		var areaMaster = MasterManager.Instance.areaMaster;
		var label = labels[area_id - 1];
		label.text = count + "/" + areaMaster.GetCountryMaxByAreaID(area_id);
	}
}
