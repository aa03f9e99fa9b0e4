/*
 * Relays damage to the FPSPlayer on cameraKickHandler's playerObj, which is looked up once in
 * Start.
 */
using UnityEngine;

public class LeanColliderDamage : MonoBehaviour {

	public CameraKick cameraKickHandler;
	private FPSPlayer FPSPlayerComponent;

	private void Start () {
		FPSPlayerComponent = cameraKickHandler.playerObj.GetComponent<FPSPlayer>();
	}

    public void ApplyDamage(float damage) {
        // This only works after Start has run, because the cached component is unset before then.
        FPSPlayerComponent.ApplyDamage(damage);
    }
}
