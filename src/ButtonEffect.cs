/*
 * Plays a short iTween press animation on a UI element and reverses it on release. Start records
 * the element's rest scale and local position and sets the sign of moveValue, so it must run
 * before any pointer event. A press either scales the element or shifts it vertically from those
 * rest values; release, click or pointer exit tween it back. A Shadow on the same object, if
 * present, is hidden while pressed and shown again on release. isButtonClicked lets a pointer that
 * is still held re-apply the press effect when it re-enters the element.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonEffect : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler, IBeginDragHandler
{
    public EffectType effectType;

    /// <summary>
    /// Vertical distance in local units for the move effects; Start negates it for moveDown, so
    /// with 5 moveDown targets y - 5 and moveUp targets y + 5.
    /// </summary>
    [HideInInspector]
    public float moveValue = 5;
    /// <summary>
    /// Rest values captured once in Start; every tween aims at these rather than the current
    /// transform, so a tween cut short still returns exactly to rest.
    /// </summary>
    Vector3 actualScale;
    Vector3 actualPos;

    /// <summary>
    /// Set to 1 by pointer down and back to 0 by pointer up; OnPointerEnter reads it to re-press
    /// when the pointer is still held.
    /// </summary>
    int isButtonClicked;

    bool isShadowEffectPresent;

    Shadow _shadow;
    // Use this for initialization
    void Start()
    {
        actualScale = GetComponent<RectTransform>().localScale;
        actualPos = GetComponent<RectTransform>().localPosition;

        // Only moveDown flips the sign, so the same y + moveValue expression serves both move
        // cases.
        moveValue = effectType == EffectType.moveDown ? -moveValue : moveValue;

        // Cached in Start so the press and release paths can skip the shadow toggle when no Shadow
        // exists.
        isShadowEffectPresent = GetComponent<Shadow>() != null ? true : false;
        _shadow = GetComponent<Shadow>();
    }

    /// <summary>
    /// Press effect: a 0.08 second linear tween chosen by effectType, followed by hiding the
    /// shadow.
    /// </summary>
    void onClick()
    {
        float time = 0.08f;
        switch (effectType)
        {
            case EffectType.zoomOut:
                {
                    // Stopping first keeps a release tween still running from fighting the new
                    // press tween.
                    iTween.Stop(gameObject);
                    // Scales to 90% of rest, e.g. a rest scale of 1 gives 0.9.
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale * 0.9f, "time", time, "easetype", iTween.EaseType.linear));
                }
                break;

            case EffectType.zoomIn:
                {
                    iTween.Stop(gameObject);
                    // Scales to 120% of rest, e.g. a rest scale of 1 gives 1.2.
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale * 1.2f, "time", time, "easetype", iTween.EaseType.linear));
                }

                break;

            case EffectType.moveDown:
                {
                    iTween.Stop(gameObject);
                    // islocal makes the target a local position, which matches actualPos from
                    // RectTransform.localPosition.
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y + moveValue, actualPos.z), "time", time, "easetype", iTween.EaseType.linear, "islocal", true));
                }
                break;

            case EffectType.moveUp:
                {
                    iTween.Stop(gameObject);
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y + moveValue, actualPos.z), "time", time, "easetype", iTween.EaseType.linear, "islocal", true));
                }
                break;
        }

        if (isShadowEffectPresent)
        {
            _shadow.enabled = false;
        }

    }

    /// <summary>
    /// Release effect: tweens back to the recorded rest scale or position and shows the shadow
    /// again.
    /// </summary>
    void OnButtonUp()
    {
        float time = 0.08f;
        switch (effectType)
        {
            case EffectType.zoomOut:
                {
                    iTween.Stop(gameObject);
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale, "time", time, "easetype", iTween.EaseType.linear));
                }
                break;

            case EffectType.zoomIn:
                {
                    iTween.Stop(gameObject);
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale, "time", time, "easetype", iTween.EaseType.linear));
                }
                break;

            case EffectType.moveDown:
                {
                    iTween.Stop(gameObject);
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y, actualPos.z), "time", time, "easetype", iTween.EaseType.linear, "islocal", true));
                }
                break;

            case EffectType.moveUp:
                {
                    iTween.Stop(gameObject);
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y, actualPos.z), "time", time, "easetype", iTween.EaseType.linear, "islocal", true));
                }
                break;
        }

        if (isShadowEffectPresent)
        {
            _shadow.enabled = true;
        }
    }

    // Enum of different types of buttons effect
    public enum EffectType
    {
        zoomOut,
        zoomIn,
        moveDown,
        moveUp,
        /// <summary>
        /// No case handles none, so a none button only toggles its shadow.
        /// </summary>
        none
    }

    #region IPointerupdown

    public void OnPointerUp(PointerEventData eventData)
    {
        isButtonClicked = 0;
        OnButtonUp();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isButtonClicked = 1;
        onClick();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click follows pointer up; tweening to rest again is harmless because the target is the
        // same.
        OnButtonUp();
    }

    /// <summary>
    /// Leaving while still held restores the rest state but keeps isButtonClicked at 1, so
    /// re-entering presses it again.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        OnButtonUp();
    }

    #endregion

    /// <summary>
    /// A drag starting on the element re-applies the press effect.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        onClick();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isButtonClicked == 1)
        {
            onClick();
        }
    }

    void OnDestroy()
    {

    }
}
