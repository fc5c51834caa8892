using UnityEngine;

public class PlayerSetup : MonoBehaviour {

	// Set while the enemies chase this player.
	public bool isTagged;

	void Start () {
		FindObjectOfType<PlayerUI>().SetPlayer(GetComponent<PlayerManager>());
	}
}
