/*
 * Subclasses AbstractListAdapter without adding members, so every behavior comes from the base
 * class.
 */
using UnityEngine;

public class FriendListAdapter : AbstractListAdapter
{
}
