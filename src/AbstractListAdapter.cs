using System.Collections;

/// <summary>
/// The data of a list view: the items that its cells show and the controller that their taps go
/// to.
/// </summary>
public abstract class AbstractListAdapter {
	/// <summary>
	/// One item a cell, in order; cells are made from it by AbstractListController.CreateCells.
	/// </summary>
	public IList list;
	public AbstractListController controller;
}
