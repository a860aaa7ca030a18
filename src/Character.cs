using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wears one item a category, each on its own Image in Constants.DressUpItemType's order.
/// </summary>
public class Character : MonoBehaviour {

	public Image[] dressUpImages;

	public void changeDressUpItem(DressUpItem item)
	{
		Sprite sprite = item.GetComponent<Image>().sprite;
		// A locked item is offered for unlocking instead of worn.
		if(item.isLocked)
		{
			UnlockItemDialgoue.show(sprite);
			return;
		}
		dressUpImages[(int)item.itemType].sprite = sprite;
	}
}
