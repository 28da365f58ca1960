/*
 * Builds one quad mesh of width by height units, shifted by alignment fractions of its size, and
 * maps it onto the x,y rectangle of an imageWidth by imageHeight texture; Rebuild runs at Start
 * and can be called again after fields change.
 */
using UnityEngine;

public class AGUITexture : MonoBehaviour {
	public int x;
	public int y;
	public int width;
	public int height;
	
	public int imageWidth;
	public int imageHeight;
	public float alignmentX;
	public float alignmentY = 1.0f;
	
	Transform thisTransform;

	void Awake()
	{
		thisTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
		Rebuild();
	}
	
	public void Rebuild ()
	{
		
		// 从组件读取网格.
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		if (meshFilter == null)
		{
			Debug.LogError("MeshFilter not found!");
			return;
		}
		
		// Offset added to every corner: width 100 with alignmentX 0.5 places the quad from 50 to
		// 150.
		Vector3 center = new Vector3(width * alignmentX, height * alignmentY, 0);
		
		Vector3 topLeft = new Vector3 (0, 0, 0) + center;
		Vector3 bottomLeft = new Vector3(0, height, 0) + center;
		Vector3 topRight = new Vector3(width, 0, 0) + center;
		Vector3 bottomRight = new Vector3(width, height, 0) + center;
		
		// 获得使用中的网格.
		Mesh mesh = meshFilter.sharedMesh;
		
		if (mesh == null)
		{
			mesh = new Mesh();
			mesh.name = "AGUITexMesh";
			meshFilter.sharedMesh = mesh;
		}
		else
		{
			// The existing shared mesh is reused and cleared first, so any object sharing it shows
			// the new quad.
			mesh.Clear();
		}
		
		// 创建网格并组织成一个四边形.
		mesh.vertices = new Vector3[]{ 
			topLeft,
			bottomLeft,
			topRight,
			bottomRight
		};
		
		mesh.triangles = new int[]{0,1,2,2,1,3};

		// 纹理坐标
		float uvX0 = (x+0.5f) / imageWidth;
		// UVs add a half-texel offset (x 0 over a 128 image gives 0.0039); image sizes must be
		// nonzero.
		float uvY0 = (y+0.5f) / imageHeight;
		float uvX1 = (x + width + 0.5f) / imageWidth;
		float uvY1 = (y + height + 0.5f) / imageHeight;

		Vector2 uvTopLeft = new Vector2(uvX0, uvY0);
		Vector2 uvBottomLeft = new Vector2(uvX0, uvY1);
		Vector2 uvTopRight = new Vector2(uvX1, uvY0);
		Vector2 uvBottomRight = new Vector2(uvX1, uvY1);

		mesh.uv = new Vector2[]{
			uvTopLeft,
			uvBottomLeft,
			uvTopRight,
			uvBottomRight
		};
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
	}
}
