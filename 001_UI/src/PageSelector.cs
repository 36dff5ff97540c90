using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Class implements interaction with page selector UI element.
/// </summary>
public class PageSelector : MonoBehaviour
{
	#region Fields & Properties

	/// <summary>
	/// Reference to element which holds array of pages.
	/// </summary>
	public RectTransform content;

	/// <summary>
	/// If inertion is enabled some delta will be added to the position of the content.
	/// </summary>
	public bool inertion = false;

	/// <summary>
	/// If swipes is enabled then selector can switch to next element independent from swipe offset.
	/// </summary>
	public bool swipesEnabled = false;

	// Screen settings.
	private float width;

	/// <summary>
	/// Min value of horizontal offset.
	/// </summary>
	private float maxRightOffset;
	/// <summary>
	/// Max value of horizontal offset.
	/// </summary>
	private float maxLeftOffset;

	/// <summary>
	/// Current page number.
	/// </summary>
	public int currentPageNumber
	{ 
		get
		{
			// Position is clamped into range, negated and divided by width, giving 1-based pages:
			// x = -1.5 * width gives page 2.
			return (int)(Mathf.Floor( -Mathf.Clamp(content.anchoredPosition.x, maxRightOffset, maxLeftOffset) / width ) + 1.0f);
		}
	}

	/// <summary>
	/// Current page.
	/// </summary>
	private int pageIndex;
	/// <summary>
	/// The page index of the previous frame.
	/// </summary>
	private int previousPageIndex;



	/// <summary>
	/// Page switch event.
	/// </summary>
	public UnityEvent PageSwitched;


	#endregion

	#region Methods



	/// <summary>
	/// Smoothly switch to specified page.
	/// </summary>
	/// <param name="value">Index of page which should be switcched to.</param>
	public void SoftSwitchToPage(int value)
	{
		var newPosition = content.anchoredPosition;
			
		// Page numbers are 1-based: page 1 sits at x 0, page 3 at -2 * width.
		newPosition.x = Mathf.Clamp(-width * (value - 1), maxRightOffset, maxLeftOffset);
		StartCoroutine(MoveToPage(newPosition));
	}

	/// <summary>
	/// Immediately switch to specified page.
	/// </summary>
	/// <param name="value">Index of page which should be switched to.</param>
	public void SwitchToPage(int value)
	{
		var newPosition = content.anchoredPosition;

		newPosition.x = Mathf.Clamp(-width * (value - 1), maxRightOffset, maxLeftOffset);
		content.anchoredPosition = newPosition;

		// Call delegate.
		PageSwitched.Invoke();
	}

	void PageSwitchedSound()
	{
		SoundManager.Instance.PlaySfx("Audio/Sound/ui_swipe", false);
	}



	/// <summary>
	/// Init page selector.
	/// </summary>
	/// <param name="pageWidth">Page width.</param>
	/// <param name="numberOfpages">Total number of pages.</param>
	public void Init(float pageWidth, int numberOfpages)
	{

		width = pageWidth;

		var transformGesture = GetComponentInChildren<TouchScript.Gestures.TransformGesture>();
		transformGesture.TransformStarted += OnTransformStarted;
		transformGesture.Transformed += OnTransformed;
		transformGesture.TransformCompleted += OnTransformCompleted;

		maxLeftOffset = 0.0f;
		// Content moves left as pages advance, so offsets run from 0 down to -(pages - 1) * width;
		// with 4 pages of 100 this is -300.
		maxRightOffset = -(numberOfpages - 1) * width;

		pageIndex = 0;
		previousPageIndex = 0;

		// Clears listeners on every init, so subscribers must attach after Init.
		PageSwitched.RemoveAllListeners();
	}

	void OnTransformStarted(object sender, System.EventArgs args)
	{
		// A new drag during snapping jumps to the snap target first so the drag starts from a page
		// boundary.
		if (moveToNearestAnchorStarted)
		{
			content.anchoredPosition = targetPosition;
			StopAllCoroutines();
			moveToNearestAnchorStarted = false;

			swipeTime = Time.realtimeSinceStartup;
			startPosition = content.anchoredPosition.x;
		}
		else
		{
			swipeTime = Time.realtimeSinceStartup;
			startPosition = content.anchoredPosition.x;
		}
	}

	// Helpers for OnTransformed
	private bool moveToNearestAnchorStarted = false;

	void OnTransformed(object sender, System.EventArgs args)
	{
		TouchScript.Gestures.TransformGesture gesture = sender as TouchScript.Gestures.TransformGesture;

		if (!moveToNearestAnchorStarted)
		{
			Vector2 movement = Vector2.right * gesture.DeltaPosition.x;

			// handle close to borders cases
			float currentX = content.anchoredPosition.x;
			// Beyond either end, drag movement is cut to an eighth to give a rubber-band feel.
			if (currentX > maxLeftOffset || currentX < maxRightOffset)
			{
				movement.x /= 8.0f;
			}

			content.anchoredPosition += movement;

			// Truncation toward zero, so this index changes only after a full page width and is
			// zero or negative.
			pageIndex = (int)(content.anchoredPosition.x / width);

			if (pageIndex != previousPageIndex)
			{
				PageSwitched.Invoke();
				previousPageIndex = pageIndex;
			}
		}
	}

	private float swipeTime;
	private float startPosition;
	private Vector3 targetPosition;

	void OnTransformCompleted(object sender, System.EventArgs args)
	{
		if (!moveToNearestAnchorStarted)
		{
			// swipeTime changes here from the start time into the drag duration used for speed.
			swipeTime =  Time.realtimeSinceStartup - swipeTime;
			StartCoroutine(MoveToNearestAnchor());
		}
	}

	private IEnumerator MoveToNearestAnchor()
	{
		moveToNearestAnchorStarted = true;

		float dragOffset = content.anchoredPosition.x - startPosition;
		float dragSpeed = dragOffset / swipeTime;
		// Offsets are in page units: dragging 150 with width 100 gives 1.5.
		float normalizedDragOffset = dragOffset / width;

		if (inertion)
		{
			normalizedDragOffset += (dragSpeed / width) * 0.1f;
		}

		// A short, fast flick (above one reference width per second) still counts as one page.
		if (swipesEnabled && Mathf.Abs(normalizedDragOffset) < 0.4f)
		{
			normalizedDragOffset += Mathf.Abs(dragSpeed) > Units.ReferencePixelWidht ?
				Mathf.Sign(dragSpeed) : 0;
		}

		float dragIndex = 0;

		// Whole pages are peeled off until under 1.6 remains; the rest is rounded by the 0.4
		// threshold below.
		while (Mathf.Abs(normalizedDragOffset) >= 1.6f)
		{
			normalizedDragOffset -= Mathf.Sign(normalizedDragOffset); 
			// The sign is taken after subtracting, so an offset of exactly ±2 adds nothing to
			// dragIndex here.
			dragIndex += (int)Mathf.Sign(normalizedDragOffset);
		}

		// move lerping

		Vector3 currentPosition = content.anchoredPosition;

		targetPosition = currentPosition;
		targetPosition.x = startPosition;

		if (normalizedDragOffset > 0f)
		{
			if (normalizedDragOffset > 0.4f)
			{
				dragIndex++;
			}
		}
		else if (normalizedDragOffset < 0f)
		{
			if (normalizedDragOffset < -0.4f)
			{
				dragIndex--;
			}
		}

		targetPosition.x += width * dragIndex;
		targetPosition.x = Mathf.Clamp(targetPosition.x, maxRightOffset, maxLeftOffset);


		// Interpolation starts one frame in; the loop ends only once time is clamped to exactly 1.
		float time = Time.unscaledDeltaTime;
		float speed = 8f;

		while (time != 1f)
		{
			yield return null;

			// With inertion the speed falls from 8 toward 0.1 as the move progresses, easing it
			// out.
			if (inertion)
				speed = Mathf.Lerp(8f, 0.1f, time);

			time += Time.unscaledDeltaTime * speed;

			if (time > 1.0f)
				time = 1.0f;

			content.anchoredPosition = Vector2.Lerp(currentPosition, targetPosition, time);
		}


		// The flag is cleared only after the move ends, so drags in between are ignored except for
		// the jump at start.
		PageSwitched.Invoke();
		moveToNearestAnchorStarted = false;
		PageSwitchedSound();
	}

	/// <summary>
	/// Smoth scroll content to new page
	/// </summary>
	/// <param name="newPosition">New position</param>
	private IEnumerator MoveToPage(Vector2 newPosition)
	{
		Vector2 startPosition = content.anchoredPosition;

		// Zero when already on the target page; the loop is then skipped because the positions
		// match.
		float pagesToSwitch = Mathf.Abs(startPosition.x - newPosition.x) / width;

		float time = 0f;

		while (content.anchoredPosition.x != newPosition.x)
		{
			yield return null;

			// Steps shrink with distance, so longer jumps take proportionally longer; one page
			// takes about 1/20 s.
			time += Time.unscaledDeltaTime / pagesToSwitch * 20f;

			if (time > 1.0f)
				time = 1.0f;

			content.anchoredPosition = Vector3.Lerp(startPosition, newPosition, time);

			PageSwitched.Invoke();
		}

	}

	#endregion
}
