/*
 * Declares a component whose OnGUI and Update handlers have empty bodies.
 */
using UnityEngine;

public class LevelPreview : MonoBehaviour
{
    void OnGUI()
    {
    }

    void Update()
    {
    }
}
