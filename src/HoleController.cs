using UnityEngine;

/// <summary>
/// A hole in the floor. Closed (DEFAULT), it is floor to walk on; a digging monster opens it (HIT
/// while digging, then EMPTY), and a monster on the floor falls in; a burying monster fills it
/// (FILLED), and BuryCallback tells the fallen ones.
/// </summary>
public class HoleController : MonoBehaviour {

	public HoleStatus status = HoleStatus.DEFAULT;
	public bool isBuryStart { get; private set; }
	public System.Action BuryCallback;

	public void DigHole() {
		status = HoleStatus.HIT;
	}

	public void DigHoleComp() {
		status = HoleStatus.EMPTY;
		GetComponent<BoxCollider2D>().isTrigger = true;
	}

	public void BuryHoleStart() {
		isBuryStart = true;
	}

	public void BuryHole() {
		status = HoleStatus.FILLED;
		GetComponent<BoxCollider2D>().isTrigger = false;
		if (BuryCallback != null) {
			BuryCallback();
		}
	}
}
