/*
 * Drives one player's HUD each frame: it shows the static round timer, scales the health bar from
 * the player given to SetPlayer, and toggles the pause menu on Escape. Once Readyup.gameStarted is
 * set, it hides the start text and counts elapsed seconds. SetPlayer must run before Update reads
 * health.
 */
using UnityEngine;
using UnityEngine.UI;
using DatabaseControl;

public class PlayerUI : MonoBehaviour {

	public Text startGameText;
	public static int timer;
	public Text timerText;

	[SerializeField]
	private RectTransform healthbarFill;

	[SerializeField]
	private GameObject pauseMenu;    

	private PlayerManager player;

	public static bool readyMenuIsOn;

	private Readyup readyScript;

	private float roundTime;

	public void SetPlayer(PlayerManager _player) {
		player = _player;
	}

	void Start () {

		PauseMenu.isOn = false;
		timer = 0;

	}
	
	// Update is called once per frame
	void Update () {

		timerText.text = timer.ToString();
		SetHealthAmount(player.GetHealthPct());
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TogglePauseMenu();
        }
      
        if (Readyup.gameStarted) { 
            startGameText.gameObject.SetActive(false);
            roundTime += Time.deltaTime;
            timer = (int)roundTime;
        }

    }

	public void TogglePauseMenu()
    {
        pauseMenu.SetActive(!pauseMenu.activeSelf);
		PauseMenu.isOn = pauseMenu.activeSelf;
    }

    void SetHealthAmount(float _amount)
    {
        // Only the height is scaled, so 0.5 shows a half-height fill at full width.
        healthbarFill.localScale = new Vector3(1f, _amount, 1f);
    }
}
