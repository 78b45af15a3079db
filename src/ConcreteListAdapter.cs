/// <summary>
/// The adapter that the screens make: it adds nothing to AbstractListAdapter.
/// </summary>
public class ConcreteListAdapter : AbstractListAdapter {
}
