using UnityEngine;

/// <summary>
/// One grid item: the category and place of its sprite, and whether a video ad must unlock it.
/// </summary>
public class DressUpItem : MonoBehaviour {

	public int itemIndex;

	public Constants.DressUpItemType itemType;

	public bool isLocked;
}
