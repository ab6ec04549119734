/*
 * Moves a fish sprite back and forth between x = -300 and x = 300 at y = 60 with a TweenPosition.
 * The tween's finish event calls Change again, so the motion ping-pongs until the object is
 * disabled.
 */
using UnityEngine;

public class Prefab_Mode2_Move : MonoBehaviour
{
	private EventDelegate eventDelegate;
	private TweenPosition TweenP;
	private UISprite Sprite;
	private int random;

	private void Awake()
	{
		TweenP = GetComponent<TweenPosition>();
		Sprite = GetComponent<UISprite>();
		eventDelegate = new EventDelegate(this, "Change");
		TweenP.onFinished.Clear();
		TweenP.onFinished.Add(eventDelegate);
	}

	private void OnEnable()
	{
		random = Random.Range(0, 2);
		TweenP.duration = Random.Range(0.6f, 1.6f);
		// Durations of 1.1 s or more, which are the slower swims, use Fish_0.
		if (TweenP.duration >= 1.1f)
		{
			Sprite.spriteName = "Fish_0";
		}
		else
		{
			Sprite.spriteName = "Fish_1";
		}
		if (random.Equals(0))
		{
			transform.localPosition = new Vector2(-300f, 0f); Change();
		}
		else
		{
			transform.localPosition = new Vector2(300f, 0f); Change();
		}
	}

	void OnDisable()
	{
		TweenP.enabled = false;
		transform.localPosition = new Vector2(-300f, 0f);
	}

	void Change()
	{
		Vector3 now = transform.localPosition;
		// After a tween ends, the object sits on its to point. So x = -300 starts an unflipped
		// swim to the right, and any other x starts a swim to the left, mirrored by a 180 degree Y
		// rotation.
		if (now.x.Equals(-300))
		{
			transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			TweenP.from = new Vector2(-300f, 60f);
			TweenP.to = new Vector2(300f, 60f);
		}
		else
		{
			transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
			TweenP.from = new Vector2(300f, 60f);
			TweenP.to = new Vector2(-300f, 60f);
		}
		TweenP.ResetToBeginning();
		TweenP.Play();
	}
}
