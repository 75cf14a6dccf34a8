// Stand-in for Unity's standard assets (not their code): the water's base and its displacement switch,
// and the base of image effects. Nothing is rendered.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
	public bool vertexDisplacement;
}

public class Displace : MonoBehaviour
{
	void OnEnable () { GetComponent<WaterBase>().vertexDisplacement = true; }
	void OnDisable () { GetComponent<WaterBase>().vertexDisplacement = false; }
}

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material madeMaterial;

	/// <summary>Made once, from the shader.</summary>
	protected Material material
	{
		get
		{
			if (madeMaterial == null) madeMaterial = new Material(shader);
			return madeMaterial;
		}
	}
}
