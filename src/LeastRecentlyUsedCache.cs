using System.Collections.Generic;

/// <summary>
/// A cache of at most capacity entries: adding one more drops the entry least recently read or
/// written.
/// </summary>
public class LeastRecentlyUsedCache<TKey, TValue> {
	private readonly int capacity;
	private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> nodes = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
	/// <summary>
	/// Most recently used first.
	/// </summary>
	private readonly LinkedList<KeyValuePair<TKey, TValue>> order = new LinkedList<KeyValuePair<TKey, TValue>>();

	public LeastRecentlyUsedCache(int capacity) {
		this.capacity = capacity;
	}

	public bool TryGetValue(TKey key, out TValue value) {
		LinkedListNode<KeyValuePair<TKey, TValue>> node;
		if (!nodes.TryGetValue(key, out node)) {
			value = default(TValue);
			return false;
		}
		order.Remove(node);
		order.AddFirst(node);
		value = node.Value.Value;
		return true;
	}

	public void Set(TKey key, TValue value) {
		Remove(key);
		if (nodes.Count >= capacity && order.Last != null) {
			Remove(order.Last.Value.Key);
		}
		nodes[key] = order.AddFirst(new KeyValuePair<TKey, TValue>(key, value));
	}

	public void Remove(TKey key) {
		LinkedListNode<KeyValuePair<TKey, TValue>> node;
		if (nodes.TryGetValue(key, out node)) {
			order.Remove(node);
			nodes.Remove(key);
		}
	}

	public void Clear() {
		nodes.Clear();
		order.Clear();
	}
}
