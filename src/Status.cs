using UnityEngine;

public class Status : MonoBehaviour {
	public int health = 100;

	public void ApplyDamage (int damage, Vector3 force, int kind)
	{
		health -= damage;
	}
}
