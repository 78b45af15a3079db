/*
 * Holds the choices made for a stage in a singleton created on first access: the mission, the
 * selected monsters, the stage index and the items. It also holds values such as total score and
 * kakera counts. Awake runs the ObjectControl setup once, when the singleton is created. The
 * helper methods read the selected monster list or refresh it against DataManager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs an item id with a count for the item order fields below.
/// </summary>
public class SelectedItem
{
    public ItemId itemId;
    public int num;
    public override string ToString()
    {
        return string.Format("[SelectedItem itemId={0}, num={1}]", itemId, num);
    }
}

public class GameSceneDataManager : MonoBehaviour {
    
    public UserMission selectedUserMission;
    /// <summary>
    /// readonly fixes only the list instance; its contents are changed in place, as
    /// UpdateListSelectedMonsters does.
    /// </summary>
    public readonly List<User> ListSelectedMonsters = new List<User>();
    public int selectedStageIndex;
    public int totalScore;
    public int numGetKakeras;
    public int kakeraBitFlg;

    // debug for quest-launch popup
    public DepatrurePopup departurePopup;
    public DepatrureScene departureScene;

    // item order
    public SelectedItem selectedItem;
    public SelectedItem confirmedItem;

    public bool isBoostClear;
    public int stageFloor;
    public MonsterSpecies gainedMonsterId;

    private static GameSceneDataManager instance;
    public static GameSceneDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                var g = new GameObject("GameSceneDataManager");
                instance = g.AddComponent<GameSceneDataManager>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        // xml読み込み前に必ず実行
        ObjectControl.LoadPrefabResources();
        ObjectControl.makeDictionaryData();
    }

    public int CalcTotalFamiliarity()
    {
        // Sums familiarity over the selected entries; an empty list gives 0.
        var result = 0;
        foreach (var user in ListSelectedMonsters)
        {
            result += user.familiarity;
        }
        return result;
    }

    public bool IsInListSelectedMonsters(int userId, MonsterSpecies monsterId)
    {
        // A match needs both the user id and the monster species to be equal.
        return ListSelectedMonsters.FindIndex((User user) => user.user_id == userId && user.monster_id == monsterId) >= 0;
    }

    /// <summary>
    /// Replaces each selected entry with the object DataManager now returns for the same user and
    /// monster ids, and keeps the old entry when the lookup returns null; order and count stay the
    /// same.
    /// </summary>
    public void UpdateListSelectedMonsters()
    {
        var listSelectedMonsters = ListSelectedMonsters;
        var count = listSelectedMonsters.Count;
        for (var i = 0; i < count; i++)
        {
            var selectedUserId = listSelectedMonsters[i].user_id;
            var selectedMonsterId = listSelectedMonsters[i].monster_id;
            var user = DataManager.Instance.GetMonsterByUserAndMonsterId(selectedUserId,selectedMonsterId);
            if (user != null)
            {
                Instance.ListSelectedMonsters[i] = user;
            }
        }
    }
}
