using UnityEngine;

/// <summary>
/// Walks its soldier along its forward while it moves.
/// </summary>
public class iMove : MonoBehaviour {
	public float speed = 0.3f;
	bool moving;

	void Start ()
	{
		StartMove();
	}

	void Update ()
	{
		if (moving)
			transform.position = transform.position + transform.forward * speed * Time.deltaTime;
	}

	public void StartMove ()
	{
		moving = true;
		GetComponent<Animation>().Play("Walk");
	}

	public void Stop ()
	{
		moving = false;
	}

	public void PlayIdle ()
	{
		GetComponent<Animation>().Play("Idle");
	}
}
