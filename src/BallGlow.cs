/*
 * Pulsing glow billboard that faces the camera, with alpha following a sine wave between 0 and 1.
 * Show restarts the wave and enables the glow; Hide lets it run until the wave drops below 0.1 or
 * one second passes, then disables both the script and the renderer.
 */
using UnityEngine;

public class BallGlow : MonoBehaviour 
{
	private Transform cameraTransform;
	private Material glowMaterial;
	
	public float glowScale = 1.0f;
	
	private float timeOffset;
	
	private bool isAboutToHide;
	
	private float maxHideTime;
	
	private void Awake()
	{
		cameraTransform = Camera.main.transform;
		glowMaterial = renderer.material;
	}
	
	private void Update()
	{
		float waveValue = Mathf.Sin((timeOffset+Time.time)*glowScale) * 0.5f + 0.5f;
		if(isAboutToHide && (waveValue < 0.1f || maxHideTime < Time.time))
		{
			enabled = false;
			renderer.enabled = false;
		}
		else
		{
			transform.LookAt(cameraTransform);
			glowMaterial.color = new Color(1.0f, 1.0f, 1.0f, waveValue);
		}
	}
	
	public void Show()
	{
		isAboutToHide = false;
		// Cancels the current time in the sine, so each Show starts the pulse at sin(0), an alpha
		// of 0.5.
		timeOffset = -Time.time;
		enabled = true;
		renderer.enabled = true;
	}
	
	public void Hide()
	{
		isAboutToHide = true;
		maxHideTime = Time.time + 1.0f;
	}
}
