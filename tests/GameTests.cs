/*
 * Drives the game through Program's Build and Tap and checks what the grid, the character and the
 * dialog show afterwards. Each test instance redirects the console to its own writer, rebuilds the
 * scene and advances the clock two seconds, so the starting grid already exists. Sounds and ads
 * arrive as console lines in that writer. Heard hands them over and empties it, so a test calls it
 * once to drop older lines before the step it checks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;
using static Xunit.Assert;
using Type = Constants.DressUpItemType;

// The stand-ins keep the engine's state in statics: one class, and each test unlocks its own items.
public class GameTests {
	/// <summary>
	/// xUnit makes a fresh instance for each test, so each test starts with an empty writer.
	/// </summary>
	StringWriter output = new();

	public GameTests()
	{
		// The console is redirected before Build, so any line printed during setup also lands in
		// the writer.
		Console.SetOut(output);
		Build();
		Time.Advance(2);
	}

	/// <summary>
	/// Children come in sibling order, so Items()[place] is the item that Tap(place) clicks.
	/// </summary>
	static Transform[] Items() => grid.transform.Cast<Transform>().ToArray();

	static string Sprites() => string.Join(" ", Items().Select(i => i.GetComponent<Image>().sprite.name));

	static bool Locked(int place) => Items()[place].FindChild("lock").gameObject.activeSelf;

	static Sprite Worn(Type type) => grid.character.dressUpImages[(int)type].sprite;

	static bool Open() => dialog.gameObject.activeSelf;

	string Heard()
	{
		// Dropping the prefix turns "sound: TapSound" into "TapSound".
		string heard = output.ToString().Replace("sound: ", "");
		output.GetStringBuilder().Clear();
		return heard;
	}

	[Fact]
	public void StartingGridAppearsAfterTwoSeconds()
	{
		// Build replaces the static grid and dialog. At 1.9 seconds the grid is still empty, and
		// the extra 0.1 reaches the two seconds the items wait for.
		Build();
		Time.Advance(1.9f);
		Empty(Items());
		Time.Advance(0.1f);
		Equal("eyes0 eyes1 eyes2", Sprites());
		EndsWith("ColorOfMyEyes\n", Heard());
	}

	[Fact]
	public void SideButtonBuildsItsCategory()
	{
		Heard();
		grid.scrollRect.verticalNormalizedPosition = 0;
		Tap("GlassesButton");
		Equal(1, grid.scrollRect.verticalNormalizedPosition);
		Equal("glasses0 glasses1 glasses2", Sprites());
		// Index 2 is GLASSES, with a height of 120 and spacing of 20, so the expected height is 3
		// × 120 + 2 × 20 = 400.
		int height = Constants.DRESSUP_ITEM_IMAGE_HEIGHTS[2], spacing = Constants.GRID_SPACING[2];
		GridLayoutGroup layout = grid.GetComponent<GridLayoutGroup>();
		Equal(new Vector2(150, height), layout.cellSize);
		Equal(new Vector2(0, spacing), layout.spacing);
		Equal(3 * height + spacing * 2, layout.GetComponent<RectTransform>().sizeDelta.y);
		Equal("TapSound\nMyJewlery\n", Heard());
	}

	[Fact]
	public void InterstitialShowsOnEveryFifthSideTap()
	{
		Heard();
		for(int i = 0; i < 10; i++)
		{
			// Both names count as side taps. Splitting on the ad gives three parts, so the ad
			// appears twice. The first part splits into five pieces, which means four TapSounds
			// come before the first ad and the fifth lands after it.
			Tap(i % 2 == 0 ? "DressButton" : "Nothing");
		}
		string[] parts = Heard().Split("ad: interstitial shown");
		Equal(3, parts.Length);
		Equal(5, parts[0].Split("TapSound").Length);
	}

	[Fact]
	public void TapOffersLockedItemAndDressesInUnlockedOne()
	{
		// A saved 0 under the type's name plus its place marks that item unlocked, which is what
		// the later assertions expect.
		PlayerPrefs.SetInt("HAIRS1", 0);
		Heard();
		Tap("0");
		True(Open());
		Equal("eyes0", dialog.itemSprite.sprite.name);
		Equal("AppearSound\n", Heard());
		Null(Worn(Type.EYES));

		Tap("close");
		Tap("HairsButton");
		True(Locked(0) && !Locked(1));
		Tap("1");
		Equal("hair1", Worn(Type.HAIRS).name);
	}

	[Fact]
	public void WatchedVideoAdUnlocksTheOfferedItem()
	{
		Tap("DressButton");
		Tap("2");
		Heard();
		dialog.OnClickWatchAVideoAd();
		Equal("ad: video ad shown\nApplauseSound\nDisappearSound\n", Heard());
		// The default of 1 makes a missing key fail the check.
		Equal(0, PlayerPrefs.GetInt("DRESS2", 1));
		False(Locked(2));
		Equal("dress2", Worn(Type.DRESS).name);
		True(Open());
		Time.Advance(1);
		False(Open());

		Tap("EyesButton");
		Tap("DressButton");
		True(Locked(0) && Locked(1) && !Locked(2));
		False(Items()[2].GetComponent<DressUpItem>().isLocked);
	}

	[Fact]
	public void ClosedDialogHidesWhenItsTweenEnds()
	{
		Tap("1");
		Heard();
		dialog.CloseSelf();
		Equal("DisappearSound\n", Heard());
		// Half of the 0.5-second duration is 0.25 seconds, so the tween has not ended yet.
		Time.Advance(dialog.GetComponent<TweenScale>().duration / 2);
		True(Open());
		Time.Advance(1);
		False(Open());
	}

	[Fact]
	public void ShownCategoryIsRebuiltOnlyWhenForced()
	{
		Transform[] shown = Items();
		Heard();
		Tap("EyesButton");
		Tap("Nothing");
		// Same Transform objects in the same order means the grid was not rebuilt.
		Equal(shown, Items());
		Equal("TapSound\nTapSound\n", Heard());

		grid.createGrid(Type.EYES, true);
		// No shared Transforms means every item was replaced.
		Empty(shown.Intersect(Items()));
		Equal("eyes0 eyes1 eyes2", Sprites());
		Empty(Heard());
	}

	[Fact]
	public void UnfinishedVideoAdUnlocksNothing()
	{
		Tap("ShoesButton");
		Tap("0");
		Heard();
		// This is called directly, because AdController always reports Completed.
		grid.onVideoAdCompleted(AdStatus.Skipped, "");
		Empty(Heard());
		True(Locked(0));
		Null(Worn(Type.SHOES));
	}
}
