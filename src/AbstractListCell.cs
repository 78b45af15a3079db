using UnityEngine;

/// <summary>
/// One cell of a list view. It shows one item of its adapter's list and hands a tap on it to the
/// adapter's controller.
/// </summary>
public abstract class AbstractListCell : MonoBehaviour {
	[System.NonSerialized]
	public AbstractListAdapter adapter;

	private object data;

	public abstract void SetData(object data, int index);

	/// <summary>
	/// Keeps the item that this cell shows, then shows it.
	/// </summary>
	public void Bind(AbstractListAdapter adapter, object data, int index) {
		this.adapter = adapter;
		this.data = data;
		SetData(data, index);
	}

	/// <summary>
	/// The cell's button: the item goes to the list's controller.
	/// </summary>
	public void OnTapped() {
		adapter.controller.OnSelectedData(data);
	}
}
