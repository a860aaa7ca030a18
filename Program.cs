// The engine's part: builds in code, as blank placeholders, the objects that the scene would load,
// then plays a user's taps on the engine's clock.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static GridManager grid;
	public static UnlockItemDialgoue dialog;

	/// <summary>
	/// AddComponent runs Awake at once on an active object, so the AudioSource has to exist before
	/// SoundController, whose Awake looks it up.
	/// </summary>
	public static void Build()
	{
		GameObject sound = new GameObject("SoundController");
		sound.AddComponent<AudioSource>();
		SoundController soundController = sound.AddComponent<SoundController>();
		// Each clip is named after its field, so a played sound prints as "sound: TapSound".
		foreach (var field in typeof(SoundController).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
		{
			field.SetValue(soundController, new AudioClip { name = field.Name });
		}
		GameObject dialogObject = new GameObject("UnlockItemDialog");
		dialogObject.AddComponent<TweenScale>();
		dialog = dialogObject.AddComponent<UnlockItemDialgoue>();
		dialog.itemSprite = new GameObject("Item").AddComponent<Image>();

		GameObject item = new GameObject("GridItem");
		item.AddComponent<Image>();
		item.AddComponent<Button>();
		// Main and the tests find this child by the name "lock", and its active flag shows whether
		// the item is locked.
		new GameObject("lock").transform.SetParent(item.transform);

		GameObject gridObject = new GameObject("Grid");
		gridObject.AddComponent<GridLayoutGroup>();
		grid = gridObject.AddComponent<GridManager>();
		grid.GridItemPrefab = item.AddComponent<DressUpItem>();
		grid.character = new GameObject("Character").AddComponent<Character>();
		// There is one Image per enum name, in enum order, so dressUpImages[(int)type] matches:
		// DRESS is 0 and SHOES is 4.
		grid.character.dressUpImages = Enum.GetNames<Constants.DressUpItemType>().Select(n => new GameObject(n).AddComponent<Image>()).ToArray();
		grid.scrollRect = new GameObject("Scroll").AddComponent<ScrollRect>();
		grid.dresses = Sprites("dress");
		grid.eyes = Sprites("eyes");
		grid.glasses = Sprites("glasses");
		grid.hairs = Sprites("hair");
		grid.shoes = Sprites("shoes");
	}

	/// <summary>
	/// For example, "eyes" gives eyes0, eyes1 and eyes2.
	/// </summary>
	static Sprite[] Sprites(string category) => Enumerable.Range(0, 3).Select(i => new Sprite { name = category + i }).ToArray();

	// A side button's name, a grid item's place, or the dialog's watch and close; a second passes after each.
	public static void Tap(string tap)
	{
		if(tap == "watch")
		{
			dialog.OnClickWatchAVideoAd();
		}
		else if(tap == "close")
		{
			dialog.CloseSelf();
		}
		else if(int.TryParse(tap, out int place))
		{
			// The place indexes the grid's children in sibling order. A place outside the range,
			// such as "3" on a three-item grid or "-1", makes ElementAt throw.
			grid.transform.Cast<Transform>().ElementAt(place).GetComponent<Button>().onClick.Invoke();
		}
		else
		{
			// Any other text goes here, including a name that no button has.
			grid.OnClickGridSideItem(tap);
		}
		// This runs every Invoke that falls due within the second, such as a 0.5-second tween.
		Time.Advance(1);
	}

	public static void Main(string[] taps)
	{
		Build();
		// These two seconds let whatever was scheduled during Build run before the first tap.
		Time.Advance(2);
		Array.ForEach(taps, Tap);
		foreach (Transform item in grid.transform)
		{
			Console.WriteLine("grid: " + item.GetComponent<Image>().sprite.name + (item.FindChild("lock").gameObject.activeSelf ? " (locked)" : ""));
		}
		foreach (Image image in grid.character.dressUpImages)
		{
			// An Image that was never given a sprite prints "nothing".
			Console.WriteLine("wears " + image.gameObject.name + ": " + (image.sprite?.name ?? "nothing"));
		}
		Console.WriteLine("dialog open: " + dialog.gameObject.activeSelf);
	}
}
