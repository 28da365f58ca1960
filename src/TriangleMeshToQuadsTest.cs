/*
 * Unit tests for TriangleMeshToQuads. They cover triangle rotation, longest-edge ordering, merging
 * a two-triangle square into one quad, and value equality and hashing of Pair, which the edge
 * dictionary depends on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TriangleMeshToQuadsTest : UUnitTestCase 
{

	public TriangleMeshToQuadsTest()
	{
	}
	
	/// <summary>
	/// Edge v1→v3 has squared length 1 and edge v1→v2 has 2, so one roll gives {v2, v3, v1}, where
	/// edge v2→v1 is the longest.
	/// </summary>
	public void TestOrderByLenth(){
		Vector3 v1 = new Vector3(0,1,0);
		Vector3 v2 = new Vector3(1,0,0);
		Vector3 v3 = new Vector3(1,1,0);
		Vector3[] triangle = new Vector3[]{v1,v2,v3};
		TriangleMeshToQuads.OrderByLenth(triangle);
		foreach(Vector3 p in triangle){
			Debug.Log(p);
		}
		UUnitAssert.Equals(triangle[1], v3);
		UUnitAssert.Equals(triangle[0], v2);
		UUnitAssert.Equals(triangle[2], v1);
	}
	
	public void TestRoll(){
		Vector3 v1 = new Vector3(0,1,0);
		Vector3 v2 = new Vector3(1,0,0);
		Vector3 v3 = new Vector3(1,1,0);
		Vector3[] triangle = new Vector3[]{v1,v2,v3};
		TriangleMeshToQuads.Roll(triangle);
		foreach(Vector3 p in triangle){
			Debug.Log(p);
		}
		UUnitAssert.Equals(triangle[0], v2);
		UUnitAssert.Equals(triangle[1], v3);
		UUnitAssert.Equals(triangle[2], v1);
	}
	
	
	/// <summary>
	/// The diagonal from (0,1,0) to (1,0,0) is the longest edge of both triangles and is walked in
	/// opposite directions. They merge into one quad whose 0–2 diagonal has its midpoint at (0.5,
	/// 0.5, 0).
	/// </summary>
	public void TestTwoTrianglesMakeOneQuad(){
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[]{new Vector3(0,1,0),new Vector3(1,1,0),new Vector3(1,0,0),new Vector3(0,0,0)};
		mesh.triangles = new int[]{0,1,2,0,2,3};
		// The conversion reads only vertices and triangles, so normals do not affect the result.
		mesh.RecalculateNormals();
		Matrix4x4 matrixLocalToGlobal = Matrix4x4.identity;
		List<Quad> quads  = TriangleMeshToQuads.CalcTriangleMeshToQuads(mesh, matrixLocalToGlobal);
		UUnitAssert.Equals(1, quads.Count);
		UUnitAssert.Equals(new Vector3(0.5f,0.5f,0.0f), quads[0].getCenter());
	}
	
	/// <summary>
	/// Two separately built pairs must be equal and hash alike, or the dictionary lookup in
	/// CalcTriangleMeshToQuads could never match.
	/// </summary>
	public void TestPairEquals(){
		Pair<Vector3,Vector3> p1 = new Pair<Vector3, Vector3>(Vector3.left, Vector3.up);
		Pair<Vector3,Vector3> p2 = new Pair<Vector3, Vector3>(Vector3.left, Vector3.up);
		UUnitAssert.Equals(p1, p2);
		UUnitAssert.Equals(p1.GetHashCode(), p2.GetHashCode());
	}
}
