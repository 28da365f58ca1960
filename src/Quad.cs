/*
 * Serializable four-corner quad, produced by TriangleMeshToQuads, with geometry helpers. Corners
 * are expected in order around the outline. The normal and the width and height estimates pair
 * consecutive vertices, and the centre treats vertices 0 and 2 as a diagonal.
 */
using System;
using UnityEngine;

[Serializable]
public class Quad{
	public Vector3[] vertices = new Vector3[4];
	
	public Quad(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3){
		vertices[0] = v0;
		vertices[1] = v1;
		vertices[2] = v2;
		vertices[3] = v3;
	}
	
	public Vector3 getNormal(){
		// The normal follows the winding from v0 to v1 to v2. A degenerate quad gives a zero
		// vector, because normalizing a zero vector returns zero.
		return Vector3.Cross(vertices[1] - vertices[0], vertices[2] - vertices[0]).normalized;
	}
	
	public Vector3 getCenter(){
		// Midpoint of the 0–2 diagonal: corners (1,0,0) and (0,1,0) at indices 0 and 2 give (0.5,
		// 0.5, 0).
		return (vertices[0] + (vertices[2] - vertices[0]) * 0.5f);
	}
	
	public Vector3 getEstimatedUpVector(){
		int index = getUpVectorIndex();
		Vector3 left = (vertices[(index+0)].normalized - vertices[(index+1)].normalized).normalized;
		Vector3 right = (-vertices[(index+2)%4].normalized + vertices[(index+3)%4].normalized).normalized;
		Vector3 up = (left + right).normalized;
		return up;
	}
	
	/// <summary>
	/// Returns 1 when edge 1→2 points more upward than edge 0→1, and 0 otherwise. The index selects
	/// which pair of opposite edges is treated as vertical.
	/// </summary>
	private int getUpVectorIndex(){
		Vector3 forward = (vertices[0] - vertices[1]).normalized;
		Vector3 side = (vertices[1] - vertices[2]).normalized;
		float forwardUp = Vector3.Dot(forward, Vector3.up);
		float sideUp = Vector3.Dot(side, Vector3.up);
		return (forwardUp < sideUp) ? 1 : 0; 
	}
	
	public float getEstimatedWidth(){
		// 1 minus the up index picks the other edge pair, so the width is the longer of the two
		// edges that were not judged vertical.
		int index = 1 - getUpVectorIndex();
		return Mathf.Max((vertices[(index+0)] - vertices[(index+1)]).magnitude, (vertices[(index+2)%4] - vertices[(index+3)%4]).magnitude);
	}
	
	public float getEstimatedHeight(){
		int index = getUpVectorIndex();
		return Mathf.Max((vertices[(index+0)] - vertices[(index+1)]).magnitude, (vertices[(index+2)%4] - vertices[(index+3)%4]).magnitude);
	}
}
