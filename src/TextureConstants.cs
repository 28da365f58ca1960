/*
 * Static slots for two logo textures, both null until some code assigns them.
 */
using UnityEngine;

public static class TextureConstants {
    public static Texture2D logoSmall;
    public static Texture2D logoLarge = null;
}
