/*
 * Holds one weapon's serializable stats; field initializers run before the constructor body, so
 * bullets starts equal to maxBullets' default of 20.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWeapon {

    public string name = "Glock";
    public bool useScope;

    public int damage = 10;
    public float range = 100f;
    public float spreadFactor = 1f;
    public float fireRate = 0f; //0 is semi 1 is full auto
    public float reloadTime = 1f;
    [HideInInspector]
    public float normalFOV; //Initial FOV
    public float scopedFOV = 15f; //zoomed FOV

    [HideInInspector]
    public int bullets;
    public int maxBullets = 20;

    public GameObject graphics;

    public PlayerWeapon()
    {
        bullets = maxBullets;
    }

}
