using UnityEngine;

/// <summary>
/// Disable this gameObject when the device supports only shader model 1 (harware-ps-2.0).
/// </summary>
public class DisableOnShaderModel1: MonoBehaviour {
	
	void Awake() 
	{
		if (SystemInfo.graphicsShaderLevel <= AutodetectGraphicsQuality.SHADER_MODEL_1_0){
			renderer.enabled = false;
		}
	}
	
	
}
