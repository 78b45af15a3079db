/*
 * Test scene that shows its component at Start. Its buttons load the background asset bundle for
 * the selected stage and destroy it again.
 */
using UnityEngine;

public class MonsterTestSceneController : MonoBehaviour
{
		public MonsterTestComponentController component;
		public LoadingAnimationController loadingAnim;

		private BackGroundAssetBundleLoader bgLoader;

		void Awake ()
		{
		}

		void Start()
		{
			component.Show();
		}
		
		// Update is called once per frame
		void Update ()
		{
		}

		public void onClickTestBtn1()
		{
			bgLoader = BackGroundAssetBundleLoader.Create();
			bgLoader.LoadBundle(GameSceneDataManager.Instance.selectedStageIndex,
					delegate(AssetBundle bundle) {
				    Debug.Log("アセットバンドルロード完了しました");
			});
		}

		public void onClickTestBtn2()
		{
				Debug.Log("btn2");
				// bgLoader stays null until button 1 has been pressed, so this check lets button 2
				// be pressed first without effect.
				if (bgLoader != null) bgLoader.DestroyAssetBundle();
		}

		public void onClickTestBtn3()
		{

		}

}
