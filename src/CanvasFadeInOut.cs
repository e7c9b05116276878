/*
 * Fades a CanvasGroup from transparent to opaque, holds it for waitTime, then fades it out and
 * invokes the callback. With the defaults the whole sequence takes three seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CanvasFadeInOut : MonoBehaviour {

	public CanvasGroup canvasGroup;
	public float fadeInTime = 1.0f;
	public float waitTime = 1.0f;
	public float fadeOutTime = 1.0f;

	void Start()
	{
	}

	void Update()
	{
	}

	public void FadeInOut(TweenCallback act)
	{
		canvasGroup.alpha = 0;
		canvasGroup.DOFade (1f, fadeInTime).OnComplete (delegate() {
			StartCoroutine(FadeOutTask(act));
		});
	}

	IEnumerator FadeOutTask(TweenCallback act)
	{
		yield return new WaitForSeconds (waitTime);
		canvasGroup.DOFade (0f, fadeOutTime).OnComplete (act);
	}
}
