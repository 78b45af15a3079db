/*
 * Drives a monster test view. Show sets up each configured monster, starts its march and starts
 * the camera. Hide stops both camera controllers and deletes the background. The four weather
 * methods pass a position straight to the background controller.
 */
using UnityEngine;

public class MonsterTestComponentController : MonoBehaviour
{
		public FadeController fader = null;

		public GameObject tk2dCamera = null;
		public BackGroundController bgController = null;
		public MonsterSpawnerController spawnerController = null;

		public GameObject backgroundGO = null;
		
		public MonsterController[] monsters = null;
		public MonsterSpecies[] monsterSpecies = null;

		public MonsterViewController monsterView = null;

		public AudioSource source = null;
		public MonsterViewController monsView = null;


		// initialize
		void Awake ()
		{
				Debug.Log ("[GameComponentController :: Awake]");
		}

		public void Show ()
		{
				// モンスターの初期化
				for (int i = 0; i < monsters.Length; i++) {
						var monsterCtrl = monsters [i];
						// monsters and monsterSpecies are read with the same index, so
						// monsterSpecies needs at least as many entries. Null slots and EMPTY
						// species are skipped.
						if (monsterCtrl == null || monsterSpecies [i] == MonsterSpecies.EMPTY) {
								continue;
						}

						// Each monster gets the camera reference before SetUp runs.
						monsterCtrl.tk2dCamera = tk2dCamera;
						monsterCtrl.SetUp (monsterSpecies [i], 1);

						//まずは移動開始
						monsters [i].GetComponent<MonsterController> ().March_Start ();
				}

				// 背景のスクロール
				tk2dCamera.GetComponent<GameCameraController> ().StartCamera ();
		}

		public void Hide()
		{
				// Both camera controller components must be present on tk2dCamera, and Hide calls
				// EndCamera on each before the background is removed.
				tk2dCamera.GetComponent<GameCameraController> ().EndCamera ();
				tk2dCamera.GetComponent<GameCameraParallaxController> ().EndCamera ();
				bgController.DeleteBackGround();
		}

		public void onClickBtn()
		{
		    Debug.Log("click ");
		}

			// 地震
			public void DropItemsJishin (Vector3 pos)
			{
					bgController.DropItemsJishin (pos);
			}
			// 竜巻
			public void DropItemsKaze (Vector3 pos)
			{
					bgController.DropItemsKaze (pos);
			}
			// 雨
			public void DropItemsAme (Vector3 pos)
			{
					bgController.DropItemsAme (pos);
			}
			// 雷
			public void DropItemsKaminari (Vector3 pos)
			{
					bgController.DropItemsKaminari (pos);
			}
}
