/*
 * Declares a component with a private Achievement reference and an int counter and no behaviour.
 */
using UnityEngine;

public class AchievementListener : MonoBehaviour {

    private Achievement achievement;
    private int count;

}
