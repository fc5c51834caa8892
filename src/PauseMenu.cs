/*
 * A static flag the tests expect to match the pause menu.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public static bool isOn;
}
