/*
 * Holds inspector settings only: two direction flags, a target X value limited to 0 to 13 in the
 * inspector, and a speed that defaults to 1.5.
 */
using UnityEngine;

public class ZigZagTrigger : MonoBehaviour
{
	public bool GoLeft;

	public bool GoRight;

	[Space]
	[Header("Pass the X-Value for Selected Direction.")]
	[Range(0f, 13f)]
	public float toPosValue;

	public float speed = 1.5f;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
