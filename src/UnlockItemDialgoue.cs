/*
 * Singleton popup that shows an item's sprite with a scale tween and lets the player request a
 * video ad. Awake stores the instance and hides it, so the static show works only after that Awake
 * has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockItemDialgoue : MonoBehaviour {

	public Image itemSprite;

	private TweenScale tweenScale;

	static UnlockItemDialgoue SharedInstance;

	void Awake()
	{
		SharedInstance = this;
		tweenScale = GetComponent<TweenScale>();
		gameObject.SetActive(false);
	}

	public static void show(Sprite sprite)
	{
		SoundController.PlayFX(SoundController.SharedController().AppearSound);
		SharedInstance.gameObject.SetActive(true);
		SharedInstance.transform.SetAsLastSibling();
		SharedInstance.itemSprite.sprite = sprite;
		SharedInstance.itemSprite.SetNativeSize();
		SharedInstance.tweenScale.PlayForward();
		
	}

	public void OnClickWatchAVideoAd()
	{
		AdController.ShowVideoAd();
		CloseSelf();
	}

	public void CloseSelf()
	{
		SoundController.PlayFX(SoundController.SharedController().DisappearSound);
		SharedInstance.tweenScale.PlayReverse();
		// The one-shot handler hides the panel once the reverse tween ends, then removes itself.
		EventDelegate.Set(SharedInstance.tweenScale.onFinished,delegate() {
			gameObject.SetActive(false);
		}).oneShot = true;
	}
}
