using UnityEngine;

/// <summary>
/// A point on a sphere around an origin. Polar turns in the horizontal plane from +x towards +z and
/// elevation lifts towards +y, both in radians; e.g. polar 0, elevation 0 lies on +x.
/// </summary>
[System.Serializable]
public class SphericalCoordinates {

	public float radius;
	public float polar;
	public float elevation;

	public SphericalCoordinates() {
	}

	public SphericalCoordinates( float radius, float polar, float elevation ) {
		this.radius = radius;
		this.polar = polar;
		this.elevation = elevation;
	}

	public Vector3 ToCartesian() {
		Vector3 result;
		SphericalToCartesian( radius, polar, elevation, out result );
		return result;
	}

	public static void SphericalToCartesian( float radius, float polar, float elevation, out Vector3 outCart ) {
		float horizontal = radius * Mathf.Cos( elevation );
		outCart = new Vector3( horizontal * Mathf.Cos( polar ), radius * Mathf.Sin( elevation ), horizontal * Mathf.Sin( polar ) );
	}
}
