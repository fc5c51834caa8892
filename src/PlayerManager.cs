using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's health, which the HUD draws, and the wave sequence that Readyup compares.
/// </summary>
public class PlayerManager : MonoBehaviour {

	public int maxHealth = 100;
	public int currentHealth = 100;

	public List<int> waveList = new List<int>();

	public float GetHealthPct() {
		return (float)currentHealth / maxHealth;
	}
}
