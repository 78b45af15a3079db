/*
 * Singleton holding the results of one play, such as remaining time, monsters reached, coins and
 * the reason the game ended.
 */
using UnityEngine;

public class PlayDataManager : MonoBehaviour
{
    public enum GameOverReason {
        /// <summary>
        /// Members start at 1, so an unassigned gameOverReason field holds 0, which matches none of
        /// them.
        /// </summary>
        TIME_UP = 1,
        ALL_DEAD = 2,
        NOT_ENOUGH_ENERGY = 3,
    }

    public int currentMissionRank;
    public int lastTime;
    public int numReachedMons;
    public int numGetCoins;
    public GameOverReason gameOverReason;
    public GameSceneStatus gameStatus;
    
    private static PlayDataManager instance;
    public static PlayDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                var g = new GameObject("PlayDataManager");
                instance = g.AddComponent<PlayDataManager>();
            }
            return instance;
        }
    }
}
