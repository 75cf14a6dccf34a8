using UnityEngine;

/// <summary>
/// A bullet: it hits the first collider along its forward, hands the hit to that collider's
/// AS_BulletHiter and is gone.
/// </summary>
public class AS_Bullet : MonoBehaviour {

	void Start ()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit))
		{
			AS_BulletHiter hiter = hit.collider.GetComponent<AS_BulletHiter>();
			if (hiter)
				hiter.OnHit(hit, this);
		}
		Destroy(gameObject);
	}
}
