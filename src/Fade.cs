using UnityEngine;

/// <summary>
/// Fades a panel's CanvasGroup in or out over some seconds, frame by frame. A new fade on the same
/// object replaces the one under way.
/// </summary>
public class Fade : MonoBehaviour {

	CanvasGroup canvasGroup;

	float targetAlpha, alphaPerSecond;

	public static void In(GameObject go, float seconds)
	{
		Begin(go, 1, seconds);
	}

	public static void Out(GameObject go, float seconds)
	{
		Begin(go, 0, seconds);
	}

	static void Begin(GameObject go, float alpha, float seconds)
	{
		Fade fade = go.GetComponent<Fade>();
		if (fade == null)
		{
			fade = go.AddComponent<Fade>();
		}
		fade.canvasGroup = go.GetComponent<CanvasGroup>();
		fade.targetAlpha = alpha;
		fade.alphaPerSecond = Mathf.Abs(alpha - fade.canvasGroup.alpha) / seconds;
	}

	void Update()
	{
		canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, targetAlpha, alphaPerSecond * Time.deltaTime);
	}
}
