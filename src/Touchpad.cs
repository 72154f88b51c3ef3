/*
 * A UI drag area that reports horizontal drag as HorizontalValue. Update clears the value whenever
 * no drag event arrived since the previous Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Touchpad : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{

	private bool isPressed;
	private float horizontalValue;
	private bool isDragged;
	public float speed = 1.0f;

	public float HorizontalValue
	{
		get { return horizontalValue; }
	}

	public bool IsPressed
	{
		get { return isPressed; }
	}

	// Use this for initialization
	void Awake () {
	
		// Overrides the inspector value; TouchpadTweaking later applies the saved speed.
		speed = 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!isDragged) {
			horizontalValue = 0.0f;
		}
		// Cleared every Update, so a drag value lasts one frame unless OnDrag fires again.
		isDragged = false;
	}

	public void OnDrag (PointerEventData eventData) 
	{
		isDragged = true;
		// Multiplying by deltaTime × 60 gives factor 1 at 60 fps and 2 at 30 fps, so a 5-pixel
		// delta at speed 1 and 30 fps gives 10.
		horizontalValue = eventData.delta.x * speed * Time.deltaTime *60;
	}

	public void OnPointerDown(PointerEventData eventData) 
	{
		isPressed = true;
	}

	public void OnPointerUp(PointerEventData eventData) 
	{
		isPressed = false;
		horizontalValue = 0f;
	}
}
