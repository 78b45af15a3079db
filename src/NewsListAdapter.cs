/*
 * News list adapter with no members of its own beyond AbstractListAdapter.
 */
using UnityEngine;

public class NewsListAdapter : AbstractListAdapter 
{

}
