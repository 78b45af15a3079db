/*
 * Holds the result of a game: the score and best score, the rank, a rescued friend and the items
 * gained, each as an item id with a count.
 */
using System.Collections.Generic;

public class GameScore {
	public int score;
	public int best_score;
	public List<GainedItem> gained_item;
	public User rescued_friend;
	public int rank;
	
	public class GainedItem {
		public ItemId itemId;
		public int count;
		
		public GainedItem(ItemId itemId, int count) {
			this.itemId = itemId;
			this.count = count;
		}
		
		public override string ToString() {
			return string.Format("[GainedItem itemId={0}, count={1}]", itemId, count);
		}
	}
}
