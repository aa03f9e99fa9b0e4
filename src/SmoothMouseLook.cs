/*
 * Turns a one-finger touch drag into an absolute camera orientation. Start sets a fixed starting
 * pitch and yaw and finds the player's InputControl. Update rebuilds the rotation on each frame
 * the first touch moves. Recoil written into recoilX and recoilY is folded in and reset.
 */
using UnityEngine.UI;
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour
{
  private Vector2 oldTouchVector;
  private float oldTouchDistance;
  public bool BoundCam;
  private Vector3 firstpoint;
  private Vector3 secondpoint;
  private float xAngle;
  private float yAngle;
  private float xAngTemp;
  private float yAngTemp;
  private Vector2?[] oldTouchPositions = {
         null,
         null
    };
        
  public float sensitivity = 4f;
  [HideInInspector]
  public float sensitivityAmt = 4f;
  private float minimumX = -360f;
  private float maximumX = 360f;
  private float minimumY = -85f;
  private float maximumY = 85f;
  public float smoothSpeed = 0.35f;
  [HideInInspector] public float rotationX = 0F;
  [HideInInspector] public float rotationY = 0F;
  [HideInInspector] public float inputY = 0F;
  InputControl InputComponent;
  GameObject playerObj;
        
  private Quaternion originalRotation;
  private Transform myTransform;

  [HideInInspector]
  public float recoilX;
  [HideInInspector]
  public float recoilY;

  void Start()
  {
    xAngle = 0.0f;
    yAngle = 32f;
    transform.rotation = Quaternion.Euler(yAngle, xAngle, 0);
            
    // Needs the main camera to carry a CameraKick whose playerObj has an InputControl, since lookX
    // and lookY are read from it.
    playerObj = Camera.main.transform.GetComponent<CameraKick>().playerObj;
    InputComponent = playerObj.GetComponent<InputControl>();
        
    if (GetComponent<Rigidbody>())
      GetComponent<Rigidbody>().freezeRotation = true;

    myTransform = transform;
    originalRotation = myTransform.localRotation;
    originalRotation.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);

    sensitivityAmt = sensitivity;

    Cursor.visible = false;
  }

  void Update()
  {
    Cursor.lockState = CursorLockMode.Locked;
    Cursor.visible = false;
    if (Input.touchCount == 0) {
      oldTouchPositions[0] = null;
      oldTouchPositions[1] = null;
    } else {
      if (Input.GetTouch(0).phase == TouchPhase.Began){
        // The start point and the angles at touch-down are saved, so each Moved frame measures
        // from them instead of adding per-frame deltas.
        firstpoint = Input.GetTouch(0).position;
        xAngTemp =xAngle;
        yAngTemp =yAngle;}

      if(Input.GetTouch(0).phase == TouchPhase.Moved) {
        secondpoint = Input.GetTouch(0).position;

        // A drag across the full screen width turns 180 degrees. With a width of 1000, moving 500
        // px right adds 90 to the yaw. The full height gives 90 degrees of pitch, and dragging up
        // lowers yAngle.
        xAngle = xAngTemp + (secondpoint.x-firstpoint.x)*180/Screen.width;
        yAngle = yAngTemp - (secondpoint.y-firstpoint.y)*90/Screen.height;

        // When this test holds, the pending recoil is added once and the field is zeroed so later
        // frames don't apply it again. recoilX below works the same way.
        if(maximumY - InputComponent.lookY*sensitivityAmt*Time.timeScale < recoilY)
        {
          yAngle += recoilY;
          recoilY = 0;
        }
        if(maximumX - InputComponent.lookX*sensitivityAmt*Time.timeScale < recoilX)
        {
          xAngle += recoilX;
          recoilX = 0;
        }

        // Pitch stays within minimumY and maximumY, so a long or repeated drag can't flip the view.
        yAngle = ClampAngle(yAngle, minimumY, maximumY);
        transform.rotation = Quaternion.Euler(yAngle, xAngle, 0.0f);
      }
    }
    Cursor.lockState = CursorLockMode.None;
    Cursor.visible = true;
  }

  /// <summary>
  /// Wraps with the C# remainder, which keeps the sign, then clamps. With limits of -85 and 85, 400
  /// becomes 40, and -100 stays -100 and is then clamped to -85.
  /// </summary>
  public static float ClampAngle(float angle, float min, float max)
  {
    angle = angle % 360;
    if (angle >= -360F && angle <= 360F) {
      if (angle < -360F)
      {
        angle += 360F;
      }
      if (angle > 360F)
      {
        angle -= 360F;
      }
    }
    return Mathf.Clamp(angle, min, max);
  }
}
