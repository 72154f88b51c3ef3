/*
 * A vertical counterpart of Touchpad whose value is the drag's y delta times speed, with no
 * frame-time factor, and which keeps its inspector speed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchpadVertical : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{

	private bool isPressed;
	private float verticalValue;
	private bool isDragged;
	public float speed = 1.0f;

	public float VerticalValue
	{
		get { return verticalValue; }
	}

	public bool IsPressed
	{
		get { return isPressed; }
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!isDragged) {
			verticalValue = 0.0f;
		}
		// Cleared each Update, so the value lasts one frame unless another drag event arrives.
		isDragged = false;
	}

	public void OnDrag (PointerEventData eventData) 
	{
		isDragged = true;
		verticalValue = eventData.delta.y * speed;
	}

	public void OnPointerDown(PointerEventData eventData) 
	{
		isPressed = true;
	}

	public void OnPointerUp(PointerEventData eventData) 
	{
		isPressed = false;
		verticalValue = 0f;
	}
}
