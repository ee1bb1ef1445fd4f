using UnityEngine;

/// <summary>
/// Vector3 rotating behaviour that can be restricted to FixedUpdate.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin")]
public class Spin : MonoBehaviour
{
	// Rigidbody is optional -- it's here to enable users to rotate rigidbody objects correctly from FixedUpdate.

	private Rigidbody mRb;
	private Transform mTrans;

	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

	void Start()
	{
		Time.timeScale = 1f;
		mTrans = transform;
		mRb = rigidbody;
	}

	/// <summary>
	/// Only one of Update or FixedUpdate turns the object, so the spin is never applied twice.
	/// </summary>
	void Update() { if (mRb == null) ApplyDelta(Time.deltaTime); }
	void FixedUpdate() { if (mRb != null) ApplyDelta(Time.deltaTime); }

	/// <summary>
	/// Apply the specified rotation delta time.
	/// </summary>

	public void ApplyDelta (float delta)
	{
		// Revolutions become degrees, so 0.1 rev/s over a 0.02 s step turns 0.72 degrees.
		delta *= 360f;
		Quaternion rot = Quaternion.Euler(rotationsPerSecond * delta);

		if (mRb == null) mTrans.rotation = mTrans.rotation * rot;
		else mRb.MoveRotation(mRb.rotation * rot);
	}
}
