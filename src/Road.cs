using UnityEngine;

/// <summary>
/// Rolls the road's textures at speedRoll, which GameManager.SetRoad sets for the chosen road;
/// the normal map rolls with them only when hasNormal, the illumination map only when hasIllum.
/// </summary>
public class Road : MonoBehaviour
{
	public bool hasIllum;
	public bool hasNormal;
	public float speedRoll;

	private float offset;

	void Update(){
		offset += speedRoll * Time.deltaTime;
		Vector2 roll = new Vector2(0, offset);
		Material material = GetComponent<Renderer>().material;
		material.SetTextureOffset("_MainTex", roll);
		if(hasNormal){
			material.SetTextureOffset("_BumpMap", roll);
		}
		if(hasIllum){
			material.SetTextureOffset("_Illum", roll);
		}
	}
}
