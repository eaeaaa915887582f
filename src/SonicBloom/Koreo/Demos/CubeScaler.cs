using UnityEngine;

namespace SonicBloom.Koreo.Demos
{
	// Scales the GameObject between minScale and maxScale following the curve payload of an event.
	[AddComponentMenu("Koreographer/Demos/Cube Scaler")]
	public class CubeScaler : MonoBehaviour
	{
		// Represents an ID for a single event on the Timeline to listen for.
		[EventID]
		public string eventID;

		void Start()
		{
			// Register for the Event, with timing information.
			Koreographer.Instance.RegisterForEventsWithTime(eventID, AdjustScale);
		}

		void OnDestroy()
		{
			// Make sure we still have a Koreographer instance to unregister from.
			if (Koreographer.Instance != null)
			{
				Koreographer.Instance.UnregisterForAllEvents(this);
			}
		}

		/// <summary>
		/// Uses the curve value at sampleTime to lerp the scale between minScale and maxScale. With
		/// the defaults a value of 0.5 gives scale 1.0. Lerp clamps values outside 0 to 1, and
		/// events without a curve payload leave the scale unchanged.
		/// </summary>
		void AdjustScale(KoreographyEvent evt, int sampleTime, int sampleDelta, DeltaSlice deltaSlice)
		{
			if (evt.HasCurvePayload())
			{
				float curveValue = evt.GetValueOfCurveAtTime(sampleTime);
				transform.localScale = Vector3.one * Mathf.Lerp(minScale, maxScale, curveValue);
			}
		}

		/// <summary>
		/// Field defaults only; values set in the Inspector take precedence.
		/// </summary>
		public float minScale = 0.5f;
		public float maxScale = 1.5f;
	}
}
