/*
 * Spins this object steadily around its z axis every frame.
 */
using UnityEngine;

public class loadingButtonRotate : MonoBehaviour {

	/// <summary>
	/// Degrees per second, so one full turn each second.
	/// </summary>
	int speedRotating = 360;
	void Update () {
		transform.Rotate (Vector3.back * Time.deltaTime * speedRotating);
	}
}
