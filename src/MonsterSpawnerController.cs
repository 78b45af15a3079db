/*
 * Spawns the selected monsters in a line behind the spawner and starts each one marching. Each
 * monster is wired to the camera object and to GameComponentController before it moves.
 */
using UnityEngine;


// モンスター生成における相対位置、見栄えを制御する
// モンスター同士の位置関係、を制御するのか。
public class MonsterSpawnerController : MonoBehaviour {
	public GameComponentController gameComponentController = null;
	public GameObject MonsterPrefab = null;

	public GameObject tk2dCamera; // monsterController に渡す用。実行時に生成される。

	//-----------------------------------------------------------------------------
	// public functions
	//-----------------------------------------------------------------------------
	// IdPath_ver5.gc からモンスター行進開始の呼び出し
    public void BornStart()
    {
        GameSceneDataManager gameSceneDataManager = GameSceneDataManager.Instance;
        // With the spawner at x 0, monsters are placed at x -1.0, -2.1, -3.2, and so on, in
        // ListSelectedMonsters order.
        Vector3 pos = this.gameObject.transform.position;
        // 2nd体分移動させる（キャラの幅分X軸を移動させる）
        pos.x -= 1.0f;

        foreach (User user in gameSceneDataManager.ListSelectedMonsters)
        {
            GameObject monsterObj = bornMonster(user, pos);

            monsterObj.GetComponent<MonsterController>().March_Start();
					
			// ここでのみ次回生成の為のpos修正
			pos.x -= 1.1f;
		}
	}
	
	private GameObject bornMonster(User user, Vector3 bornPos)
	{
		// モンスターを生成
		GameObject monsterObj;

		monsterObj = (GameObject)Instantiate(MonsterPrefab, bornPos, Quaternion.identity);
		
		// Parented to the spawner's parent rather than the spawner, so spawned monsters are
		// siblings of it.
		monsterObj.transform.parent = this.gameObject.transform.parent;

		monsterObj.GetComponent<MonsterController>().tk2dCamera = tk2dCamera;

		monsterObj.GetComponent<MonsterController>().SetUp(user.EquippedMonsterId, user.familiarity);

		// Without a controller the monster still spawns and marches but is not registered.
		if(gameComponentController != null)
		{
			gameComponentController.RegisterMonster(monsterObj);
		}

		return monsterObj;
	}
}
