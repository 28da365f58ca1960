/*
 * Each LateUpdate moves this object to the main camera's local x and z with y at 0, and its
 * material texture is tiled three times vertically.
 */
using UnityEngine;

public class SkyboxFollow : MonoBehaviour 
{
	public Transform cameraTransform;
	Transform localTransform;
	
	void Awake ()
	{    
		cameraTransform = Camera.main.transform;
		localTransform = transform;
		GetComponent<Renderer>().material.mainTextureScale = new Vector2(1f, 3f);		
	}
	
	void LateUpdate ()
	{    				
		Vector3 localPos = cameraTransform.localPosition;		
		localPos.y = 0;
		localTransform.position = localPos;
	}
}
