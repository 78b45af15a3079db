/*
 * Maps each map-object PrefType to its resource path, under Map for placed items and Floor for
 * terrain. ObjectControl uses these strings as dictionary keys and, with a "Prefabs/" prefix, as
 * Resources paths. TYPE_NONE returns "none"; any value without a case throws
 * ArgumentOutOfRangeException.
 */
using System;

public static class PrefTypeExt
{
	// マップのオーブジェクトに関するメソッド
	public static string ToStringExt(this PrefType prefType)
	{
		switch(prefType)
		{
		// 配置物
		case PrefType.TYPE_COIN:
			return "Map/CoinPrefab";

		case PrefType.TYPE_ROCK:
			return "Map/RockPrefab";

		case PrefType.TYPE_ROCK2x:
			return "Map/Rock2xPrefab";

		case PrefType.TYPE_JAKI:
			return "Map/JakiPrefab";

		case PrefType.TYPE_UNIME:
			return "Map/UnimePrefab";

		case PrefType.TYPE_KAKERA:
			return "Map/KakeraPrefab";

		case PrefType.TYPE_ENERGYBALL:
			return "Map/EnergyBallPrefab";

			// 地形
		case PrefType.BLOCK_BK:
			return "Floor/Block_bk";

		case PrefType.BLOCK_HALF_BK:
			return "Floor/Block_half_bk";

		case PrefType.BLOCK_WH:
			return "Floor/Block_wh";

		case PrefType.BLOCK_HALF_WH:
			return "Floor/Block_half_wh";

		case PrefType.HOLE1:
			return "Floor/HOLE1";

		case PrefType.HOLE2:
			return "Floor/HOLE2";

		case PrefType.STEP_DOWN_BK:
			return "Floor/Step_down_bk";
			
		case PrefType.STEP_DOWN_WH:
			return "Floor/Step_down_wh";

		case PrefType.STEP_UP_BK:
			return "Floor/Step_up_bk";

		case PrefType.STEP_UP_WH:
			return "Floor/Step_up_wh";

		case PrefType.STEP_HALF_DOWN_BK:
			return "Floor/Step_half_down_bk";
			
		case PrefType.STEP_HALF_DOWN_WH:
			return "Floor/Step_half_down_wh";

		case PrefType.STEP_HALF_UP_BK:
			return "Floor/Step_half_up_bk";

		case PrefType.STEP_HALF_UP_WH:
			return "Floor/Step_half_up_wh";

		case PrefType.TYPE_NONE:
			return "none";
		
		default:
			throw new System.ArgumentOutOfRangeException("e type = " + prefType);		
		}
	}
}
