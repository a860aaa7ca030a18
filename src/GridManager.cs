/*
 * Builds a scrollable grid of dress-up buttons for one item category at a time, with each item's
 * lock state read from PlayerPrefs and clicks forwarded to the character. Category buttons call
 * createGrid, which destroys the old children, fetches the category's sprites, plays its voice
 * clip and resizes the grid content. A tapped item is cached so that the video-ad callback
 * registered in Awake can unlock, persist and reapply that same item.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridManager : MonoBehaviour {

    public DressUpItem GridItemPrefab;

    private GridLayoutGroup grid;

    public Character character;

    public ScrollRect scrollRect;

    public Sprite[] dresses;
    public Sprite[] shoes;
    public Sprite[] glasses;
    public Sprite[] eyes;
    public Sprite[] hairs;

    private Constants.DressUpItemType currentItemType;


    //Cache Dressup item
    private DressUpItem dressupToUnclock;
    /// <summary>
    /// Counts category taps; every fifth one triggers an interstitial.
    /// </summary>
    private int ClickCounter;


    void Awake() {
        grid = GetComponent<GridLayoutGroup>();
        // Registered here so video ad results reach onVideoAdCompleted; the first grid is built
        // two seconds later through the name-based Invoke.
        AdController.videoAdListener = onVideoAdCompleted;
        Invoke("createStartingGrid", 2.0f);
    }

    public void createStartingGrid()
    {
        // Set to a type other than EYES so the early return in createGrid cannot skip the starting
        // build.
        currentItemType = Constants.DressUpItemType.HAIRS;
        createGrid(Constants.DressUpItemType.EYES);   
    }

    public void createGrid(Constants.DressUpItemType itemType, bool isForceFully = false) {

        // Re-tapping the current category does nothing unless isForceFully is true; forced
        // rebuilds also skip the voice clip.
        if(itemType == currentItemType && isForceFully == false)
        {
            return;
        }

        currentItemType = itemType;
        // The enum's integer value indexes the per-category height and spacing tables.
        int gridIndex = (int)itemType;

        //Remove old items
        foreach (Transform child in grid.transform)
        {
             Destroy(child.gameObject);
        }
   
        Sprite[] dressUpSprites = GetDressUpSprites(itemType,isForceFully);

        //Adjust for dress item
        int imageHeight = Constants.DRESSUP_ITEM_IMAGE_HEIGHTS[gridIndex];
        grid.cellSize = new Vector2(150, imageHeight);

        //Add new items here
        int spacing = Constants.GRID_SPACING[gridIndex];
        grid.spacing = new Vector2(0, spacing);
            
        int itemIndex = 0;

        foreach(Sprite sprite in dressUpSprites)
        {
            //Instantiates a GridItem
            DressUpItem gridItem = GameObject.Instantiate(GridItemPrefab);
            gridItem.itemIndex = itemIndex;
            gridItem.itemType = itemType;
            // Lock state is keyed by category name plus index, e.g. "DRESS3"; a key never written
            // returns the default 1, so items start locked.
            gridItem.isLocked = isDressUpTypeLocked(itemType, itemIndex);
            gridItem.transform.FindChild("lock").gameObject.SetActive(gridItem.isLocked);

            gridItem.GetComponent<Image>().sprite = sprite;

            //SetParent
            Transform myTransform = gridItem.transform;
            myTransform.SetParent(grid.transform);
            myTransform.localScale = Vector3.one;
            Vector3 current = myTransform.localPosition;
            current.z = 0;
            myTransform.localPosition = current;

            //AddListener
            myTransform.GetComponent<Button>().onClick.AddListener(() => {

                OnClickGridItem(gridItem.gameObject);

            });

            itemIndex ++;
        }

        //Adjust for content size
        RectTransform gridRect = grid.GetComponent<RectTransform>();
        // Content height is n cells plus n-1 gaps: 4 items of height 200 with spacing 20 give 800
        // + 60 = 860.
        gridRect.sizeDelta = new Vector2(150, (itemIndex * imageHeight) + (spacing * (itemIndex - 1)));

        //Refresh Scrollbar
        scrollRect.verticalNormalizedPosition = 1;
        scrollRect.velocity = new Vector2(0, -1) * 3500;
    }

    public void OnClickGridSideItem(string name) {

        ClickCounter++;
        // Fires on taps 5, 10, 15 and so on, before the tap sound and whichever button was hit.
        if(ClickCounter % 5 == 0){
            AdController.ShowInterstitial();
        }

        SoundController.PlayTapFX();

        switch(name)
        {
            case "DressButton":
            createGrid(Constants.DressUpItemType.DRESS);
                break;
            case "EyesButton":
            createGrid(Constants.DressUpItemType.EYES);
            
                break;
            case "GlassesButton":
            createGrid(Constants.DressUpItemType.GLASSES);
                break;
            case "HairsButton":
            createGrid(Constants.DressUpItemType.HAIRS);
            
                break;
            case "ShoesButton":
            createGrid(Constants.DressUpItemType.SHOES);
            
                break;
            // Unknown button names still count toward the ad counter and play the tap sound.
            default:
            
                break;
        }
    }

    public void OnClickGridItem(GameObject gameobject) {

        DressUpItem dressupItem = gameobject.GetComponent<DressUpItem>();
        // Cached for onVideoAdCompleted, which unlocks whichever item was tapped last.
        dressupToUnclock = dressupItem;

        character.changeDressUpItem(dressupItem);
    }

    public Sprite[] GetDressUpSprites(Constants.DressUpItemType item,bool isForcefully)
    {

        Sprite[] sprites = null;
        // MyJewlery is the fallback clip, kept for GLASSES and any unmatched type; an unmatched
        // type also returns null sprites.
        AudioClip clip = SoundController.SharedController().MyJewlery;

        switch (item)
        {
            case Constants.DressUpItemType.DRESS:
                sprites = dresses;
                clip = SoundController.SharedController().ChooseADress;
                break;
            case Constants.DressUpItemType.EYES:
                sprites = eyes;
                clip = SoundController.SharedController().ColorOfMyEyes;
                break;
            case Constants.DressUpItemType.GLASSES:
                sprites = glasses;
                break;
            case Constants.DressUpItemType.HAIRS:
                sprites = hairs;
                clip = SoundController.SharedController().HowMyHairLooking;
                break;
            case Constants.DressUpItemType.SHOES:
                sprites = shoes;
                clip = SoundController.SharedController().IWantToWearNiceShoes;
            break;
            default:
                break;
        }


        if(!isForcefully){
            SoundController.PlayFX(clip);
        }

        return sprites;
    }

    public bool isDressUpTypeLocked(Constants.DressUpItemType itemType,int index)
    {
        return PlayerPrefs.GetInt(itemType.ToString() + index.ToString(),1) == 1;
    }

    public void unlockDressupItemType(Constants.DressUpItemType itemType,int index)
    {
        // Writing 0 makes isDressUpTypeLocked return false for this key from then on.
        PlayerPrefs.SetInt(itemType.ToString() + index.ToString(),0);
    }

    public void onVideoAdCompleted(AdStatus status,string mesg)
    {
        // Only a completed video unlocks; other statuses leave the cached item locked. The stored
        // flag, the item's field and its lock overlay are all updated before the item is applied.
        if(status == AdStatus.Completed)
        {
            SoundController.PlayApplauseFX(1.0f);
            unlockDressupItemType(dressupToUnclock.itemType,dressupToUnclock.itemIndex);
            dressupToUnclock.isLocked = false;
            Transform lockModel = dressupToUnclock.transform.FindChild("lock");
            lockModel.gameObject.SetActive(false);
            character.changeDressUpItem(dressupToUnclock);
        }
    }

}
