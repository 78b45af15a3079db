using UnityEngine;

/// <summary>
/// The base of the stage's characters: MonsterController derives from it and calls its Awake first.
/// </summary>
public class CharaBaseController : MonoBehaviour {

	protected virtual void Awake() {
	}
}
