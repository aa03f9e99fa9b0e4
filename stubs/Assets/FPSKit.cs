// Stand-in for the FPS kit from the asset store: the player, weapon, camera-kick and AI members that
// src/ calls, each doing its plain job.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public bool crosshairEnabled = true;
    /// <summary>True while the enemy crosshair shows instead of the normal one.</summary>
    public bool enemyCrosshair;
    public float hitPoints = 100f;
    public float maximumHitPoints = 200f;
    /// <summary>Turns true when the player dies.</summary>
    public bool restarting;
    public Ironsights IronsightsComponent;

    public void ChangeCrossHair(bool enemy)
    {
        enemyCrosshair = enemy;
    }

    public void ApplyDamage(float damage)
    {
        hitPoints = Mathf.Clamp(hitPoints - damage, 0, maximumHitPoints);
        if (hitPoints <= 0)
        {
            restarting = true;
        }
    }

    public void HealPlayer(float healAmt)
    {
        hitPoints = Mathf.Clamp(hitPoints + healAmt, 0, maximumHitPoints);
    }
}

public class Ironsights : MonoBehaviour
{
    public float defaultFov = 60f;
}

public class WeaponBehavior : MonoBehaviour
{
    public GameObject playerObj;
    public float zoomFOV;
}

public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon = 1;
    public int currentWeapon;

    void Start()
    {
        currentWeapon = firstWeapon;
    }
}

public class CameraKick : MonoBehaviour
{
    public GameObject playerObj;
}

public class AI : MonoBehaviour
{
    public float speedAmt;
    public float walkSpeed = 1f;
    public float runSpeed = 4f;

    public void MoveTowards(Vector3 position)
    {
        var to = position - transform.position;
        var step = speedAmt * Time.deltaTime;
        transform.position = to.magnitude <= step ? position : transform.position + to.normalized * step;
    }
}
