/*
 * Pairs a mesh's triangles into quads. Each triangle is moved to world space and rotated so that
 * its longest edge runs from vertex 0 to vertex 2. It is then matched with an earlier triangle
 * whose longest edge is the same segment in the opposite direction. Each matched pair becomes one
 * quad, and triangles that never find a partner are dropped.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriangleMeshToQuads {
	
	public static List<Quad> CalcTriangleMeshToQuads(MeshFilter meshFilter){
		// sharedMesh is read rather than mesh, and the object's local-to-world matrix places the
		// result in world space.
		Mesh mesh = meshFilter.sharedMesh;
		Transform transform = meshFilter.gameObject.transform;
		Matrix4x4 localToGlobal = transform.localToWorldMatrix;
		return CalcTriangleMeshToQuads(mesh, localToGlobal);
	}
	
	public static List<Quad> CalcTriangleMeshToQuads(Mesh mesh, Matrix4x4 localToGlobal){
		Vector3[] vertices = mesh.vertices;
		int[] indices = mesh.triangles;
		// Maps a triangle's longest edge (start, end) to its third vertex. Matching needs Pair to
		// compare by value, and it needs shared edges to transform to exactly equal coordinates.
		Dictionary<Pair<Vector3,Vector3>,Vector3> map = new Dictionary<Pair<Vector3, Vector3>, Vector3>();
		List<Quad> result = new List<Quad>();
		Vector3[] triangle = new Vector3[3];
		// The integer division ignores a trailing incomplete triangle.
		for(int t = 0; t < indices.Length / 3; t++){
			int i = t * 3;
			triangle[0] = localToGlobal * vertices[indices[i]];
			triangle[1] = localToGlobal * vertices[indices[i+1]];
			triangle[2] = localToGlobal * vertices[indices[i+2]];
	
			OrderByLenth(triangle);
			
			Pair<Vector3,Vector3> p = new Pair<Vector3, Vector3>(triangle[0], triangle[2]);
			Pair<Vector3,Vector3> pInv = new Pair<Vector3, Vector3>(triangle[2], triangle[0]);
			// With consistent winding, neighbouring triangles walk their shared edge in opposite
			// directions, so the reversed edge is looked up. In the test square, the first
			// triangle stores ((0,1),(1,0)) and the second, rolled to (1,0),(0,0),(0,1), finds it.
			if(map.ContainsKey(pInv)){
				Vector3 v3 = map[pInv];
				map.Remove(pInv);
				// The quad goes edge start, this triangle's third vertex, edge end, then the
				// stored third vertex, so indices 0 and 2 form the shared diagonal.
				result.Add(new Quad(triangle[0], triangle[1], triangle[2], v3));
			}else{
				// If an edge is already stored in the same direction, its earlier third vertex is
				// overwritten.
				map[p] = triangle[1];
			}
		}
		return result;
	}
	
	/// <summary>
	/// Rotates until edge 0→2 is at least as long as both other edges. One of the three rotations
	/// puts the longest edge there, so the loop ends, and rotating keeps the winding.
	/// </summary>
	public static void OrderByLenth(Vector3[] tri){
		while((tri[2] - tri[0]).sqrMagnitude < Mathf.Max((tri[2] - tri[1]).sqrMagnitude, (tri[1] - tri[0]).sqrMagnitude)){
			 Roll(tri);
		}
	}
	
	/// <summary>
	/// Shifts every element one place to the left and moves the first to the end, so {a, b, c}
	/// becomes {b, c, a}.
	/// </summary>
	public static void Roll(Vector3[] vertices){
		Vector3 prev = vertices[0];
		for(int i = 0; i < vertices.Length-1; i++){
			vertices[i] = vertices[i+1];
		}
		vertices[vertices.Length-1] = prev;
	}
}
