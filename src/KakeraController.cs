/// <summary>
/// A monster piece on the stage: an item whose index among the stage's pieces marks it in the
/// kakera bit flags when it is picked up.
/// </summary>
public class KakeraController : StageItemController {

	public int indexInList;
}
