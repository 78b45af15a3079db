using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list view: one cell, made from cellPrefab, for each item of an adapter's list, laid out from
/// the top down and named after the prefab and their index. A tapped cell's item comes back to
/// OnSelectedData.
/// </summary>
public abstract class AbstractListController : MonoBehaviour {
	public GameObject cellPrefab;
	public float cellHeight = 100f;

	private readonly List<AbstractListCell> cells = new List<AbstractListCell>();

	public abstract void OnSelectedData(object data);

	/// <summary>
	/// Makes the cells of the adapter's list under this object; hook gets each new cell's object.
	/// </summary>
	public void CreateCells(AbstractListAdapter adapter, Action<GameObject> hook = null) {
		if (adapter.controller == null) {
			adapter.controller = this;
		}
		if (adapter.list == null) {
			return;
		}
		for (var i = 0; i < adapter.list.Count; i++) {
			var cellObject = (GameObject)Instantiate(cellPrefab);
			cellObject.name = cellPrefab.name + "_" + i;
			cellObject.transform.parent = transform;
			cellObject.transform.localPosition = new Vector3(0f, -cellHeight * i, 0f);
			cellObject.transform.localScale = Vector3.one;
			cellObject.SetActive(true);
			var cell = cellObject.GetComponent<AbstractListCell>();
			cells.Add(cell);
			cell.Bind(adapter, adapter.list[i], i);
			if (hook != null) {
				hook(cellObject);
			}
		}
	}

	/// <summary>
	/// Shows the adapter's list again in the cells there are, without making new ones.
	/// </summary>
	public void RefreshCells(AbstractListAdapter adapter) {
		for (var i = 0; i < cells.Count && adapter.list != null && i < adapter.list.Count; i++) {
			cells[i].Bind(adapter, adapter.list[i], i);
		}
	}

	/// <summary>
	/// Destroys every cell.
	/// </summary>
	public void Clear() {
		foreach (var cell in cells) {
			Destroy(cell.gameObject);
		}
		cells.Clear();
	}
}
