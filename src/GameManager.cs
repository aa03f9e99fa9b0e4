/*
 * Only holds scene references to the player, spawn points, enemies, hostages, camera and UI; it
 * defines no behaviour.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public Transform player;
    public Transform spawnPos;

    public Transform enemies;
    public Transform hostages;

    public Transform mainCamTransform;

    public FPSPlayer fpsPlayer;
    public UIHandler uiHandler;

    Transform levelSpawnPos;
}
