/*
 * Editor gizmo drawn while the object is selected. It shows the quad's corners as spheres in red,
 * green, blue and white, its centre and unit normal in magenta, and its estimated up vector in
 * cyan.
 */
using System;
using UnityEngine;

public class QuadDebug : MonoBehaviour {
	public Quad quad;
	public float radius = 0.01f;

	public void OnDrawGizmosSelected(){
		// A negative radius is clamped to 0. Exceptions, such as from an unassigned quad, are
		// logged instead of escaping the gizmo callback.
		float r = Mathf.Max(0, radius);
		try{
		Color[] colors = new Color[]{Color.red, Color.green, Color.blue, Color.white};
		for(int i = 0; i < 4; i++){
			Gizmos.color = colors[i];
			Gizmos.DrawSphere(quad.vertices[i], r);
		}
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawSphere(quad.getCenter(), r);
		Gizmos.DrawLine(quad.getCenter(), quad.getCenter() + quad.getNormal());
		
		Gizmos.color = Color.cyan;
		Gizmos.DrawLine(quad.getCenter(), quad.getCenter() + quad.getEstimatedUpVector());
		}catch(Exception e){
			Debug.LogError(e);
		}
	}

}
