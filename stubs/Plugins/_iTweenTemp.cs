using System.Collections;
using UnityEngine;
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeInCirc, easeInOutSine, easeOutBack, easeOutBounce, easeOutCirc, easeOutElastic, easeOutSine }
	public enum LoopType { none, loop, pingPong }
	public static Hashtable Hash(params object[] a) => new Hashtable();
	public static void MoveTo(GameObject g, Hashtable h) { }
	public static void MoveTo(GameObject g, Vector3 v, float t) { }
	public static void MoveFrom(GameObject g, Hashtable h) { }
	public static void MoveFrom(GameObject g, Vector3 v, float t) { }
	public static void RotateTo(GameObject g, Hashtable h) { }
	public static void RotateTo(GameObject g, Vector3 v, float t) { }
	public static void RotateBy(GameObject g, Hashtable h) { }
	public static void ScaleTo(GameObject g, Hashtable h) { }
	public static void ValueTo(GameObject g, Hashtable h) { }
	public static void ShakePosition(GameObject g, Hashtable h) { }
	public static void ShakePosition(GameObject g, Vector3 v, float t) { }
	public static void ShakeRotation(GameObject g, Hashtable h) { }
	public static void Stop(GameObject g) { }
}
