/*
 * Moves a fielder to a chosen spot while the field is set by hand. initFielder must run first: it
 * makes a ring that is a child of the fielder and a separate spot marker, both at the fielder's
 * position. initMovement places the spot and starts the walk, which Update advances each frame
 * until snapToPosition lands the fielder on it.
 */
using UnityEngine;

/// <summary>
/// A fielder's part while the manual field is open: the ring at its feet (yellow while chosen) and
/// the spot it is sent to, which it walks to.
/// </summary>
public class ManualFieldMovement : MonoBehaviour
{
	public GameObject fieldIndicator;
	public GameObject fieldSpot;
	// Units a second.
	public float speed = 20f;
	private bool moving;

	public virtual void initFielder(int fielderIndex)
	{
		fieldIndicator = new GameObject("FieldIndicator" + fielderIndex);
		fieldIndicator.transform.position = transform.position;
		fieldIndicator.transform.parent = transform;
		fieldIndicator.renderer.enabled = false;
		// The spot has no parent, so it stays put while the fielder walks to it; OnDestroy removes
		// it along with the ring.
		fieldSpot = new GameObject("FieldSpot" + fielderIndex);
		fieldSpot.transform.position = transform.position;
		fieldSpot.renderer.enabled = false;
	}

	public virtual void initMovement(Vector3 target)
	{
		fieldSpot.transform.position = target;
		fieldSpot.renderer.enabled = true;
		moving = true;
	}

	protected virtual void Update()
	{
		if (!moving)
			return;
		Vector3 target = fieldSpot.transform.position;
		target.y = transform.position.y;
		Vector3 way = target - transform.position;
		// At speed 20 and a 0.05 s frame, the step is 1 unit, so within 1 unit the fielder snaps
		// rather than overshooting.
		if (way.magnitude <= speed * Time.deltaTime)
			snapToPosition();
		else
			transform.position = transform.position + way.normalized * speed * Time.deltaTime;
	}

	public virtual void snapToPosition()
	{
		Vector3 target = fieldSpot.transform.position;
		target.y = transform.position.y;
		transform.position = target;
		moving = false;
	}

	public virtual void activateMe()
	{
		fieldIndicator.renderer.enabled = true;
	}

	public virtual void resetMe()
	{
		fieldIndicator.renderer.material.color = Color.white;
		fieldIndicator.renderer.enabled = false;
		fieldSpot.renderer.enabled = false;
	}

	protected virtual void OnDestroy()
	{
		Destroy(fieldIndicator);
		Destroy(fieldSpot);
	}
}
