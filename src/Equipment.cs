using System;
using UnityEngine;

/// <summary>
/// モンスターの装備状態を保持するクラス
/// </summary>
public class Equipment {

	/// <summary>
	/// 装備状態
	/// </summary>
	private int flag;
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Equipment() {
		// Bit 0 (NONE) is always set at construction, so an empty Equipment has Flag 1, not 0.
		this.flag = 0;
		Set(Type.NONE, 1);
	}
	
	/// <summary>
	/// 装備状態
	/// </summary>
	public int Flag {
		get {
			return this.flag;
		}
	}
	
	/// <summary>
	/// 指定した部位の装備状況を取得します
	/// </summary>
	/// <param name="e">部位</param>
	/// <returns>装備状況</returns>
	public int Get(Type e) {
		// Unlike Set, the shift here is not masked, so both agree only for type values 0 to 31.
		return ((flag & (1 << (int)e)) == 0) ? 0 : 1;
	}
	
	/// <summary>
	/// 指定した部位の装備状況を設定します
	/// </summary>
	/// <param name="e">部位</param>
	/// <param name="value">装備状況</param>
	public void Set(Type e, int value) {
		if (value > 0) {
			// Any positive value equips and zero or negative unequips; the shift is masked to
			// 0-31.
			flag |= (1 << ((int)e & 0x1f));
		} else {
			flag &= ~(1 << ((int)e & 0x1f));
		}
	}
	
	/// <summary>
	/// 部位の種類
	/// </summary>
	public enum Type {
		/// <summary>
		/// Each value is a bit position in the flag, so values must stay below 32.
		/// </summary>
		NONE = 0,
		WING = 1,
		FANG = 2,
		TAIL = 3,
		HORN = 4,
        WHITE = 5
	}
	
	/// <summary>
	/// JSONから生成する
	/// </summary>
	/// <param name="json">装備状態を表現したjson</param>
	/// <returns>Equipment</returns>
	public static Equipment ExtractFromJSON(JsonNode json) {
		var e = new Equipment();
		if (json == null) {
        	// A null node gives the default equipment with only the NONE bit set.
        	return e;
        }
        e.Set(Equipment.Type.WING, json["wing"].Get<int>());
        e.Set(Equipment.Type.FANG, json["fang"].Get<int>());
        e.Set(Equipment.Type.TAIL, json["tail"].Get<int>());
        e.Set(Equipment.Type.HORN, json["horn"].Get<int>());
        e.Set(Equipment.Type.WHITE, json["white"].Get<int>());
        return e;
    }
    
	/// <summary>
	/// 文字列から変換する
	/// </summary>
	/// <param name="name">名前</param>
	/// <returns>Type</returns>
	public static Equipment.Type GetEquipmentTypeFromString(string name) {
        // Upper-casing lets "wing" match WING; an unknown name falls back to NONE through the
        // caught parse error.
        name = name.ToUpper();
        try {
        	return (Equipment.Type)Enum.Parse(typeof(Equipment.Type), name);
        } catch {
        }
        return Equipment.Type.NONE;
        
    }

    /// <summary>
    /// 文字列化
    /// </summary>
    /// <returns>名前</returns>
    public override string ToString() {
        return string.Format("[Equipment: Flag={0}]", Flag);
    }
}
