using UnityEngine;

public static class AutodetectGraphicsQuality {
	public const int SHADER_MODEL_1_0 = 10;
	public const int SHADER_MODEL_2_0 = 20;
	public const int SHADER_MODEL_3_0 = 30;
	private const int requiredFillrate = 3000;
	
	/// <summary>
	/// Returns a quality tier from 0 to 2.
	/// </summary>
	public static int Detect () {
		int shaderLevel = SystemInfo.graphicsShaderLevel;
		int fillRate = SystemInfo.graphicsPixelFillrate;
		
		// Devices at shader level 10 or below get tier 0.
		if ( shaderLevel <= SHADER_MODEL_1_0 ) {// for iphone 3 gs - but level is 25
			return 0;
		}
		
		// shaderlevel   pixel fillrate
		//	  30		  3100	- sgs3
		//    30		  1250 - NVidia Quadro NVS 140M
		//	  30		  2700 - galaxy s2
		//    20   		  2500 - iphone4r2
		//    25          gs3 (for shader level) 106    - iphone 3gs
		
		if ( shaderLevel >= SHADER_MODEL_3_0 && fillRate >= requiredFillrate && SystemInfo.graphicsMemorySize > 300) {
			// Tier 2 needs all three values, so shader level 30 with a fill rate of 2700 gives
			// tier 1.
			return 2;
		}
		
		return 1;
	}
}
