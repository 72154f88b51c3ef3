// Stand-ins for the analytics SDK (records and prints each progression event), the haptics plug-in,
// the curved-world shader controller and the camera image effects (plain state only).
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static readonly List<string> Events = new List<string>();

		public static void NewProgressionEvent(GAProgressionStatus status, string progression)
		{
			// This stub only stores the event in Events and logs it. The real GameAnalytics SDK
			// queues the event and sends it to its service.
			Events.Add(status + ":" + progression);
			Debug.Log("[analytics] " + status + " " + progression);
		}
	}
}

public class iOSHapticFeedback
{
	public enum iOSFeedbackType { SelectionChange, ImpactLight, ImpactMedium, ImpactHeavy, Success, Warning, Failure, None }

	public static readonly iOSHapticFeedback Instance = new iOSHapticFeedback();
	public readonly List<iOSFeedbackType> Triggered = new List<iOSFeedbackType>();

	public void Trigger(iOSFeedbackType type)
	{
		Triggered.Add(type);
	}
}

namespace VacuumShaders.CurvedWorld
{
	public class CurvedWorld_Controller : MonoBehaviour
	{
		public Transform pivotPoint;
		public float _V_CW_Bend_X, _V_CW_Bend_Y, _V_CW_Bend_Z;
		public float _V_CW_Bias_X, _V_CW_Bias_Y, _V_CW_Bias_Z;
	}
}

namespace VacuumShaders.CurvedWorld.Example
{
	public class ExampleMarker { }
}

namespace UnityStandardAssets.ImageEffects
{
	public class Grayscale : MonoBehaviour { }

	public class VignetteAndChromaticAberration : MonoBehaviour { }
}
