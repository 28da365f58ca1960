using UnityEngine;

/// <summary>
/// Disable this gameObject when the device supports only shader model 1 (harware-ps-2.0).
/// </summary>
public class DisableOnShaderModel1: MonoBehaviour {
	
	void Awake() 
	{
		// A shader level of 10 or lower means shader model 1 on this scale.
		if (SystemInfo.graphicsShaderLevel <= 10){
			renderer.enabled = false;
		}
	}
	
	
}
