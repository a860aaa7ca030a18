// Stand-in for NGUI's TweenScale and EventDelegate: a tween scales nothing, it only ends on the clock.
using System.Collections.Generic;
using UnityEngine;

public class TweenScale : MonoBehaviour {
	public float duration = 0.5f;
	public List<EventDelegate> onFinished = new();

	public void PlayForward() => Invoke("Finish", duration);

	public void PlayReverse() => Invoke("Finish", duration);

	void Finish()
	{
		foreach (EventDelegate finished in onFinished.ToArray())
		{
			finished.callback();
			if(finished.oneShot)
			{
				onFinished.Remove(finished);
			}
		}
	}
}

public class EventDelegate {
	public delegate void Callback();
	public Callback callback;
	public bool oneShot;

	// Replaces the list's delegates with one for the callback.
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate { callback = callback });
		return list[0];
	}
}
