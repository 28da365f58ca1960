using UnityEngine;

/// <summary>
/// This class defines common colors used in the game
/// </summary> 
public static class ColorConstants {
    public static Color DARK_GRAY = new Color(0.23046875f,0.26953125f,0.26953125f,1);       
    public static Color GREEN = new Color(0.4453125f,0.796875f,0.0703125f,1);      
    public static Color ORANGE = new Color(0.984375f,0.69921875f,0.0390625f,1);    
    public static Color RED = new Color(0.96484375f,0.296875f,0.0390625f,1);        	
}
