/*
 * Holds the one toggle button currently selected among the buttons sharing this instance.
 */
using UnityEngine;

public class GUIButtonGroup
{
    public GUIToggleButton selectedButton;
}
