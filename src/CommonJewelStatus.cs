/*
 * Shows the jewel item count in a label, setting it at Start and refreshing it every frame.
 */
using UnityEngine;

public class CommonJewelStatus : MonoBehaviour
{

		public UILabel countLabel;
		
			public void Start()
			{
				countLabel.text = DataUtils.GetItemCount(ItemId.JEWEL).ToString();
			}
			
			public void Update()
			{
				countLabel.text = DataUtils.GetItemCount(ItemId.JEWEL).ToString();
			}
}
