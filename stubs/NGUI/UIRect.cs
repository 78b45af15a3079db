// Stand-in for NGUI: UIRect, the base of widgets, with its anchors. Nothing is laid out or drawn;
// the anchors keep what they are set to.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

    /// <summary>One side's anchor: a target and a point relative to it.</summary>
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    // Read-only, so that a copy made by Instantiate gets anchors of its own.
    public readonly AnchorPoint leftAnchor = new AnchorPoint();
    public readonly AnchorPoint rightAnchor = new AnchorPoint();

    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    /// <summary>Sets the rectangle: x, y its bottom-left corner in local space, and its size.</summary>
    public abstract void SetRect(float x, float y, float width, float height);
}
