/*
 * Plays the opening animation from an asset bundle, then moves on to another scene. Show starts
 * the bundle load, hides the background scene and registers a back-key handler. The load callback
 * builds a child object that plays the bundle's animation once. A cover tap, the animation's end
 * or the back key each call GoToNextScene. Hide undoes Show's setup, then destroys the loader and
 * this object.
 */
#region

using UnityEngine;
using SpriteStudio;

#endregion

public class OpeningAnimationSceneController : AbstractController
{
	/// <summary>
	/// Static, so it outlives scene controllers. When true, GoToNextScene goes to the user
	/// submission scene instead of back to the opening scene.
	/// </summary>
	public static bool IsGoToInitial{get; set;}
	
	public AudioSource audioSource;
	public UIButton coverButton;
	
	private SsSprite opAnimation;
	private OpeningAssetBundleLoader opAssetBundleLoader;
	private GameObject animHolder;
	private SsSprite ssSprite;
	
	private void Awake()
	{
	}

	public override void Show()
	{
		// The button stays off until the animation is playing, so a tap cannot switch scenes
		// before the load completes.
		this.coverButton.enabled = false;
		opAssetBundleLoader = OpeningAssetBundleLoader.Create();
		opAssetBundleLoader.LoadBundle(
			(GameObject go) => 
			{
				animHolder = new GameObject();
				animHolder.name = "animHolder";
	            float scale = 0.0028500f;
	            Vector3 scaleVec = new Vector3(scale, scale, scale);
	            Vector3 posVec = new Vector3(-10000f, -10000f, 0);
				animHolder.transform.localScale = scaleVec;
				animHolder.transform.position = posVec;
				animHolder.transform.parent = this.gameObject.transform;
				ssSprite = animHolder.AddComponent<SsSprite>();
				ssSprite.Animation = go.GetComponent<SsSprite>().Animation;
				ssSprite.PlayCount = 1;
				// With PlayCount 1, the end of the single run calls this handler, which leads to
				// GoToNextScene.
				ssSprite.AnimationFinished = this.OnAnimationComplete;
				ssSprite.Play();
				
				AudioManager.Instance.StopMenuBGM();

				SoundDataManager.Instance.PlayOpeningAnimationSound(this.audioSource);
				this.gameObject.SetActive(true);
				this.coverButton.enabled = true;
			});
		
		
		if (BGManager.GetBgSceneController != null)
		{
			BGManager.GetBgSceneController.gameObject.SetActive(false);
		}
		// The handler does nothing until the load callback has created ssSprite.
		BackKeyManager.OnBackKeyPressed backKeyHandler = () =>
		{	
			if (this.ssSprite != null)
			{
				this.GoToNextScene();
			}
		};
		BackKeyManager.Push(backKeyHandler);
	}
	
	public override void Hide()
	{
		if (this.ssSprite == null)
		{
			return;
		}
		
		BackKeyManager.Pop();
		coverButton.enabled = false;
		if (BGManager.GetBgSceneController != null)
		{
			BGManager.GetBgSceneController.gameObject.SetActive(true);
		}
		ssSprite.Pause();
		AudioManager.Instance.PlayMenuBGM();
		this.opAssetBundleLoader.DestroyAssetBundle();
		Destroy(this.gameObject);
	}
	
	public void OnClickCover()
	{
		this.GoToNextScene();
	}
	
	private void OnAnimationComplete(SsSprite sp)
	{
		this.GoToNextScene();
	}

	private void GoToNextScene()
	{
		string sceneID;
		
		if (IsGoToInitial)
		{
			sceneID = "1301_SubmitUserScene";
		}
		else
		{
			sceneID = "1201_OpeningScene";
		}
		
		// フェードインして遷移
		var transition = NoEffectTransition.Create(0.1f, 0.1f);
		SceneManager.Instance.SwitchSceneController(
			sceneID, this, transition, null);
	}
}
