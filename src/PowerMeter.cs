/*
 * Drives the power meter material: power and alpha go to shader properties, the renderer toggles
 * only when visibility changes, and rotation follows a polar angle. It starts hidden at full alpha
 * and is doubled in size on iPhone.
 */
using UnityEngine;

public class PowerMeter : MonoBehaviour {
	
	private Material material;
	
	private bool visible = false;
	
	private float power = 0f;
	
	// Use this for initialization
	void Start () {
		material = renderer.material;
		SetAlpha(1f);
		renderer.enabled = false;
		
		if (iOSGUI.isIPhone()) {
			transform.localScale = transform.localScale * 2;
		}
	}
	
	public void SetVisible(bool visible) {
		if (this.visible != visible) {
			this.visible = visible;
			renderer.enabled = visible;
		}
	}
	
	public void SetPower(float power) {
		this.power = power;
		material.SetFloat("_Power", power);
	}
	
	public float GetPower() {
		return power;
	}
	
	public float GetPowerVolume() {
		// Maps power 0 to 1 onto 0.1 to 1.0, so even zero power returns 0.1.
		return power * 0.9f + 0.1f;
	}
	
	public void SetAlpha(float alpha) {
		material.SetFloat("_Alpha", alpha);
	}
	
	public void SetRotation(float polarAngleDegree) {
		transform.localRotation = Quaternion.Euler(270, polarAngleDegree, 0);
	}
}
