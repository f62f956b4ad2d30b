/*
 * Holds a level's cash reward and the objective objects that GameManager switches on.
 */
using UnityEngine;

public class LevelStats : MonoBehaviour {

	public int cashReward;
	public GameObject[] mainObjectives;
}
