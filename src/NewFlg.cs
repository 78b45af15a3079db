/// <summary>
/// 新着通知: which top-screen buttons show the "new" mark.
/// </summary>
public class NewFlg {

	/// <summary>
	/// 新着の種類
	/// </summary>
	public enum Type {
		GAME = 0,
		INFO = 1,
		COLLECTION = 2,
		FRIEND = 3,
		SHOP = 4
	}

	/// <summary>
	/// One flag a Type, indexed by the Type's value.
	/// </summary>
	private bool[] flags;

	public NewFlg(bool game, bool info, bool collection, bool friend, bool shop) {
		this.flags = new bool[] { game, info, collection, friend, shop };
	}

	/// <summary>
	/// 指定した種類に新着があるか
	/// </summary>
	public bool Get(Type type) {
		return flags[(int)type];
	}

	/// <summary>
	/// 指定した種類の新着を既読にする (until the server sends new flags)
	/// </summary>
	public void Reset(Type type) {
		flags[(int)type] = false;
	}

	public override string ToString() {
		return string.Format("[NewFlg game={0}, info={1}, collection={2}, friend={3}, shop={4}]", flags[0], flags[1], flags[2], flags[3], flags[4]);
	}
}
