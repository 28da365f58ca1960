/*
 * Sets up a depth-only orthographic camera of size 1 at the origin, then rescales its transform
 * whenever the listener reports a screen size change, so the two-unit view height maps to
 * Screen.height pixels.
 */
using UnityEngine;

public class AGUICamera : MonoBehaviour {

	Camera camra;
	Transform thisTransform;
	ScreenSizeListener screenSizeListener = new ScreenSizeListener();
	
	void Awake()
	{
		thisTransform = transform;
	}

	void Start () {
		camra = GetComponent<Camera>();
		camera.clearFlags = CameraClearFlags.Depth;
		camera.orthographicSize = 1;
		camera.isOrthoGraphic = true;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
	
	// Update is called once per frame
	void Update () {
		// The X scale 2/width*width/height reduces to 2/height, so both axes match, e.g. 0.00333
		// each at 800x600.
		if(screenSizeListener.IsScreenSizeChangedUpdate())
		{ 
			//调整缩放比,使得界面为屏幕大小
			
			//计算屏幕比例
			float screenAspect = (float)Screen.width / Screen.height;
			
			//调整坐标转换scale
			thisTransform.localScale = new Vector3(2.0f / Screen.width * screenAspect, 2.0f / Screen.height, 1.0f);
		}
	}
}
