using UnityEngine;

public class FadeInOut : MonoBehaviour {

	public CanvasGroup cover;
	private float fadeStart;
	private float fadeTime;

	// Update is called once per frame
	void Update () {
		if (fadeTime > 0f)
			cover.alpha = Mathf.Clamp01((Time.time - fadeStart) / fadeTime);
	}

	public void FadeIn (float seconds)
	{
		fadeStart = Time.time;
		fadeTime = seconds;
		cover.alpha = 0f;
	}

	// Children 2 to 5 are the on-screen buttons.
	public void HideControls ()
	{
		for (int i = 2; i <= 5; i++)
			transform.GetChild(i).gameObject.SetActive(false);
	}
}
