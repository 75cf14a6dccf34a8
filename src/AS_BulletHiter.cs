using UnityEngine;

/// <summary>
/// Something that bullets hit. RootObject is the hit object's root unless it is set.
/// </summary>
public class AS_BulletHiter : MonoBehaviour {

	public GameObject RootObject;

	void Awake ()
	{
		if (!RootObject)
			RootObject = transform.root.gameObject;
	}

	public virtual void OnHit (RaycastHit hit, AS_Bullet bullet)
	{
	}

	/// <summary>
	/// Plays the hit sound at the point that was hit.
	/// </summary>
	public void AddAudio (Vector3 point)
	{
		GameObject sound = new GameObject("HitSound");
		sound.transform.position = point;
		sound.AddComponent<AudioSource>().Play();
		Destroy(sound, 1);
	}
}
