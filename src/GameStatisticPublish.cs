/*
 * On scene start, submits any collected game statistics through the existing GameStatistic, if
 * there is one.
 */
using UnityEngine;

public class GameStatisticPublish : MonoBehaviour {

	void Start() {
		GameStatistic gameStatistic = FindObjectOfType(typeof(GameStatistic)) as GameStatistic;
		if (gameStatistic != null) {
			gameStatistic.Publish();
		}
	}
}
