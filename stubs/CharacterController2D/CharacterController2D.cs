// Stand-in for the CharacterController2D plug-in: moves its object's BoxCollider2D box by a delta,
// stopping at the solid (not trigger) boxes of platformMask, first along x, then along y; it is
// grounded when a box below stopped it. After each move it raises the trigger events for the trigger
// boxes that the box overlaps: enter the first time, stay after.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
    const float Skin = 0.001f;

    public event Action<Collider2D> onTriggerEnterEvent;
    public event Action<Collider2D> onTriggerStayEvent;

    /// <summary>The layers that it stands on and stops at: prefab data.</summary>
    public int platformMask;

    /// <summary>The last move divided by the frame's time.</summary>
    public Vector3 velocity;

    public bool isGrounded { get; private set; }

    private readonly HashSet<Collider2D> triggers = new HashSet<Collider2D>();

    public void move(Vector3 deltaMovement)
    {
        BoxCollider2D own = GetComponent<BoxCollider2D>();
        Vector2 min, max;
        Physics2D.Bounds(own, out min, out max);
        float dx = deltaMovement.x, dy = deltaMovement.y;
        List<BoxCollider2D> solids = new List<BoxCollider2D>();
        foreach (BoxCollider2D box in Physics2D.Boxes(platformMask))
            if (!box.isTrigger && !IsOwn(box)) solids.Add(box);

        foreach (BoxCollider2D box in solids)
        {
            Vector2 bmin, bmax;
            Physics2D.Bounds(box, out bmin, out bmax);
            if (min.y >= bmax.y - Skin || max.y <= bmin.y + Skin) continue;
            if (dx > 0f && bmin.x >= max.x - Skin) dx = Math.Min(dx, bmin.x - max.x);
            else if (dx < 0f && bmax.x <= min.x + Skin) dx = Math.Max(dx, bmax.x - min.x);
        }
        min.x += dx; max.x += dx;

        bool grounded = false;
        foreach (BoxCollider2D box in solids)
        {
            Vector2 bmin, bmax;
            Physics2D.Bounds(box, out bmin, out bmax);
            if (min.x >= bmax.x - Skin || max.x <= bmin.x + Skin) continue;
            if (dy <= 0f && bmax.y <= min.y + Skin && dy <= bmax.y - min.y)
            {
                dy = bmax.y - min.y;
                grounded = true;
            }
            else if (dy > 0f && bmin.y >= max.y - Skin) dy = Math.Min(dy, bmin.y - max.y);
        }
        isGrounded = grounded;
        transform.position += new Vector3(dx, dy, 0f);
        velocity = Time.deltaTime > 0f ? new Vector3(dx, dy, 0f) / Time.deltaTime : Vector3.zero;

        Physics2D.Bounds(own, out min, out max);
        List<Collider2D> now = new List<Collider2D>();
        foreach (BoxCollider2D box in Physics2D.Boxes(Physics2D.DefaultRaycastLayers))
        {
            if (!box.isTrigger || IsOwn(box)) continue;
            Vector2 bmin, bmax;
            Physics2D.Bounds(box, out bmin, out bmax);
            if (min.x < bmax.x && max.x > bmin.x && min.y < bmax.y && max.y > bmin.y) now.Add(box);
        }
        foreach (Collider2D col in now)
        {
            if (this == null) return;
            if (triggers.Add(col)) { if (onTriggerEnterEvent != null) onTriggerEnterEvent(col); }
            else if (onTriggerStayEvent != null) onTriggerStayEvent(col);
        }
        triggers.IntersectWith(now);
    }

    bool IsOwn(Collider2D box)
    {
        for (Transform t = box.transform; t != null; t = t.parent)
            if (t == transform) return true;
        return false;
    }
}
