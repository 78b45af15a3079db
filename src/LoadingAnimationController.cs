/*
 * Builds and plays a looping loading animation under this object on Awake. If no sprite is
 * assigned in the inspector, it first creates a child object with the sprite and a sorting layer.
 * The animation database comes from the shared animation cache and is fetched only once.
 */
using UnityEngine;

public class LoadingAnimationController : MonoBehaviour
{
	public SsSprite animSprite;
	SsAssetDatabase animDatabase;
	private SortingLayer sortingLayer;
	private float scale = 0.0024f;
	
	private void Awake() {
		
		// instantiate
		if (animSprite == null) {
			GameObject animObject = new GameObject ();
			
			animSprite = animObject.AddComponent<SsSprite> ();
			// This tiny uniform scale applies only to a sprite created here; a sprite assigned in
			// the inspector keeps its own scale.
			animSprite.transform.localScale = new Vector3 (scale, scale, scale);
			animObject.transform.parent = this.gameObject.transform;
			
			sortingLayer = animObject.AddComponent<SortingLayer> ();
			sortingLayer.OrderInLayer = 12;
			
			animObject.transform.position = new Vector3 (-9998.8f, -10000.6f, -10000);
			animObject.name = "loadingAnimation";
		}

		playAnim();
	}
	
	private void playAnim() {
		
		if (animDatabase == null) {
			animDatabase = AnimationCacheManager.Instance.GetCommonAnimDatabase (AnimationCacheManager.ANIM_LOADING);
		}
		animSprite.Animation = animDatabase.GetAnime ("UI_loading_anim_ssa");
		animSprite.PlayCount = 0;
		animSprite.Play();
	}
}
