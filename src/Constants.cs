/// <summary>
/// The clothing categories and each one's grid sizes, indexed by the category's value.
/// </summary>
public class Constants {

	public enum DressUpItemType { DRESS, EYES, GLASSES, HAIRS, SHOES }

	// An item's cell height in the grid.
	public static int[] DRESSUP_ITEM_IMAGE_HEIGHTS = { 300, 100, 120, 200, 150 };

	// The gap between two items.
	public static int[] GRID_SPACING = { 10, 20, 20, 10, 15 };
}
