using UnityEngine;

/// <summary>
/// The player's rifle: fires bullets along the main camera's view and zooms its scope.
/// </summary>
public class GunHanddle : MonoBehaviour {

	public void Shoot ()
	{
		Transform view = Camera.main.transform;
		GameObject bullet = new GameObject("Bullet");
		bullet.transform.position = view.position;
		bullet.transform.rotation = view.rotation;
		bullet.AddComponent<AS_Bullet>();
	}

	// GameGUI's Zoom and ZoomOut read the field of view: over 59 is wide, under 31 is zoomed.
	public void Zoom ()
	{
		Camera.main.fieldOfView = Camera.main.fieldOfView > 59 ? 30 : 60;
	}
}
