/*
 * Waits waitTime seconds, then fades an already visible CanvasGroup to transparent over fadeTime
 * and runs the given callback when the tween completes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CanvasFadeOut : MonoBehaviour {
	
	public CanvasGroup canvasGroup;
	public float waitTime = 1.0f;
	public float fadeTime = 1.0f;
	
	void Start()
	{
	}
	
	void Update()
	{
	}

	public void FadeOut(TweenCallback act)
	{
		StartCoroutine (FadeOutTask (act));
	}
	
	IEnumerator FadeOutTask(TweenCallback act)
	{
		yield return new WaitForSeconds (waitTime);
		canvasGroup.DOFade (0f, fadeTime).OnComplete (act);
	}
}
