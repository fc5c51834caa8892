using UnityEngine;

public class EnemyMovement : MonoBehaviour {

	// The player the enemies chase, picked by Readyup.
	public static Transform target;
}
