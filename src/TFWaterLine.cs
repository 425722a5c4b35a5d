/*
 * Each frame this draws a two-point line that starts 1.8 units ahead of the object and ends at the
 * first raycast hit within 100 units, or 100 units ahead if nothing is hit, and stretches the
 * texture tiling with its length.
 */
using UnityEngine;

public class TFWaterLine : MonoBehaviour {
	public LineRenderer line;
	RaycastHit hit;
	Vector3 StartPos = Vector3.zero;
	Vector3 EndPos = Vector3.zero;
	public float Dis;
	public Material mat;
	
	void Start () {
		if (line == null) {
			line = GetComponent<LineRenderer>();
		}
		mat = renderer.material;
		line.SetWidth(0.2f, 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
		StartPos = transform.position+transform.forward*1.8f;
		EndPos = transform.position + transform.forward*100;
		if ( Physics.Raycast(transform.position, transform.forward,out hit, 100))
		{
			EndPos = hit.point;
		}
		Dis = Vector3.Distance (StartPos,EndPos);
		// With no hit, Dis is 98.2 and scale is 19.64, so the texture repeats about once every 5
		// units.
		float scale = 0.2f * Dis;
		mat.SetTextureScale("_MainTex",new Vector2(scale,1));
		line.SetPosition(0, StartPos);
		line.SetPosition(1, EndPos);

	}
}
