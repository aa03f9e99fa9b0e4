/*
 * Collects player input each frame from an on-screen joystick, on-screen buttons, gamepad axes and
 * the mouse, and stores it in public flags and axis values for other components to read. Update
 * runs only while the attached FPSPlayer is not restarting. It turns the stick into left, right,
 * forward, back and sprint holds, folds those holds into moveXButton and moveYButton, and adds
 * deadzone-scaled gamepad axes. It also derives zoom, d-pad hold and press, and reload state. UI
 * buttons call the small public Down/Up methods to set and clear the same holds. Weapon switching
 * cycles weaponNo through the owned guns, raises one selectWeap flag and sets the switch button's
 * sprite to the gun that comes next.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InputControl : MonoBehaviour {
    public PlayerWeapons playerWeaponsHandler;
    FPSPlayer FPSPlayerComponent;
    public Image changeWeaponButton;
    public Sprite mp5Image;
    public Sprite shotgunImage;
    public Sprite akImage;

    public Image changeStateButton;
    public Sprite crouchSprite;
    public Sprite proneSprite;
    public Sprite standSprite;
    /// <summary>
    /// Steps through 1, 2 and 3, one step per state-button release. The current value decides which
    /// hold ChangePlayerStateButtonDown sets and which sprite it shows.
    /// </summary>
    public int playerState = 1;

    public bool fireHold = false;
    public bool reloadPress = false;
    public bool fireModePress = false;
    [HideInInspector]
    public float deadzone = 0.25f;		// Amount of deadzone to add to account for inaccurate input readings.
    [HideInInspector]
    public bool jumpHold = false;
    [HideInInspector]
    public bool jumpPress = false;
    public bool crouchHold = false;
    public bool proneHold = false;
    public bool sprintHold = false;
    [HideInInspector]
    public bool zoomHold = false;
    [HideInInspector]
    public bool leanLeftHold = false;
    [HideInInspector]
    public bool leanRightHold = false;
    [HideInInspector]
    public bool useHold = false;
    public bool holsterPress = false;
    [HideInInspector]
    public bool dropPress = false;
    [HideInInspector]
    public bool bulletTimePress = false;
    [HideInInspector]
    public bool moveHold = false;
    [HideInInspector]
    public bool movePress = false;
    [HideInInspector]
    public bool throwHold = false;
    [HideInInspector]
    public bool helpPress = false;
    [HideInInspector]
    public bool pausePress = false;
    [HideInInspector]
    public bool restartHold = false;
    [HideInInspector]
    public bool exitHold = false;
    public bool selectNextPress = false;
    public bool selectPrevPress = false;
    public bool selectWeap1Press;
    public bool selectWeap2Press;
    public bool selectWeap3Press;
    public bool selectWeap4Press;
    public bool selectWeap5Press;
    public bool selectWeap6Press;
    public bool selectWeap7Press;
    public bool selectWeap8Press;
    public bool selectWeap9Press;
    public bool selectWeap0Press;
    [HideInInspector]
    public float mouseWheel;
    public bool leftHold;
    public bool rightHold;
    public bool forwardHold;
    public bool backHold;
    [HideInInspector]
    public float moveXButton;
    [HideInInspector]
    public float moveYButton;
    private Vector2 moveInput;
    private Vector2 lookInput;
    [HideInInspector]
    public float moveX;
    [HideInInspector]
    public float moveY;
    [HideInInspector]
    public float lookX;
    [HideInInspector]
    public float lookY;
    [HideInInspector]
    public bool xboxDpadLeftHold;
    [HideInInspector]
    public bool xboxDpadRightHold;
    [HideInInspector]
    public bool xboxDpadUpHold;
    [HideInInspector]
    public bool xboxDpadDownHold;
    [HideInInspector]
    public bool xboxDpadLeftPress;
    [HideInInspector]
    public bool xboxDpadRightPress;
    [HideInInspector]
    public bool xboxDpadUpPress;
    [HideInInspector]
    public bool xboxDpadDownPress;
    /// <summary>
    /// Latches that record whether the d-pad direction was already down on an earlier frame, so the
    /// matching Press flag is true for one frame only.
    /// </summary>
    private bool xbdpLstate;
    private bool xbdpRstate;
    private bool xbdpUstate;
    private bool xbdpDstate;

    public bool game_started_guards = false;
    public bool game_started_animation = false;
    public bool fire_gun_now = false;
    public bool zooming_now = false;
    public bool change_weapon_now;
    public bool sprint_now = false;
    public bool axe_equipt;

    /// <summary>
    /// Gun currently chosen through change_weapon, kept in 1–3. Both enableNextWeapon and
    /// enableNextWeaponImage branch on it.
    /// </summary>
    public int weaponNo = 1;

    public CnControls.SimpleJoystick joystickValue;
    public Examples.Scenes.TouchpadCamera.RotateCamera rc;

    public GameObject sniperEnabled;
    public bool isGun1;
    public bool isGun2;
    public bool isGun3;

    public GameObject sliderForSniper;
    public int maxAllowed;

    // Use this for initialization
    void Start() {
        FPSPlayerComponent = GetComponent<FPSPlayer>();
        // Gun 1 is always available. Guns 2 and 3 are available only when their PlayerPrefs flag
        // is exactly 1.
        isGun1 = true;
        if (PlayerPrefs.GetInt(MyPlayerPrefs.gun2, 0) == 1) {
            isGun2 = true;
        }
        if (PlayerPrefs.GetInt(MyPlayerPrefs.gun3, 0) == 1) {
            isGun3 = true;
        }
        // Shows on the switch button the gun that the first change_weapon call would select.
        enableNextWeaponImage();
    }

    // Update is called once per frame
    void Update() {
        // Dont do input if game is over
        if (FPSPlayerComponent && FPSPlayerComponent.restarting == false) {
            //Movement
            if (MyGameConstants.isJoystick) {
                // Stick thresholds: beyond ±0.2 horizontally sets left or right, and beyond ±0.3
                // vertically sets forward or back. Above 0.8 forward also sets sprint, so a stick
                // pushed to 0.9 gives both forwardHold and sprintHold. joystickUp forces every
                // hold off whatever the stick reads.
                if (joystickValue.horizontalJoyStick_Movement < -0.2f && !joystickValue.joystickUp) {
                    left_button_Down();
                }
                else {
                    left_button_Up();
                }

                if (joystickValue.horizontalJoyStick_Movement > 0.2f && !joystickValue.joystickUp) {
                    right_button_Down();
                }
                else {
                    right_button_Up();
                }

                if (joystickValue.verticalJoyStick_Movement > 0.3f && !joystickValue.joystickUp) {
                    forward_button_Down();
                }
                else {
                    forward_button_Up();
                }

                if (joystickValue.verticalJoyStick_Movement > 0.8f && !joystickValue.joystickUp) {
                    sprintButton_Down();
                }
                else {
                    sprintButton_Up();
                }

                if (joystickValue.verticalJoyStick_Movement < -0.3f && !joystickValue.joystickUp) {
                    back_button_Down();
                }
                else {
                    back_button_Up();
                }

                // Opposite holds cancel, so left and right held together give 0.
                if (leftHold && !rightHold) {
                    moveXButton = -1f;
                }
                else if (rightHold && !leftHold) {
                    moveXButton = 1f;
                }
                else {
                    moveXButton = 0;
                }

                // Forward and back held together also give 0 here.
                if (forwardHold && !backHold) {
                    moveYButton = 1f;
                }
                else if (!forwardHold && backHold) {
                    moveYButton = -1f;
                }
                else {
                    moveYButton = 0f;
                }
            }
            else {
                // Without the joystick, moveXButton is not recomputed and keeps its last value.
                // Forward wins over back when both buttons are held.
                if (forwardHold) {
                    moveYButton = 1f;
                }
                else if (!forwardHold && backHold) {
                    moveYButton = -1f;
                }
                else {
                    moveYButton = 0f;
                }
            }

            // Radial deadzone: readings shorter than deadzone drop to zero, and longer ones are
            // rescaled so the usable range starts at 0. With deadzone 0.25, a magnitude of 0.625
            // becomes (0.625 - 0.25) / 0.75 = 0.5, and a full 1 stays 1.
            moveInput = new Vector2(Input.GetAxis("Joystick Move X"), Input.GetAxis("Joystick Move Y"));
            if (moveInput.magnitude < deadzone) {
                moveInput = Vector2.zero;
            }
            else {
                moveInput = moveInput.normalized * ((moveInput.magnitude - deadzone) / (1 - deadzone));
            }

            // Look axes get the same deadzone remapping as movement.
            lookInput = new Vector2(Input.GetAxis("Joystick Look X"), Input.GetAxis("Joystick Look Y"));
            if (lookInput.magnitude < deadzone) {
                lookInput = Vector2.zero;
            }
            else {
                lookInput = lookInput.normalized * ((lookInput.magnitude - deadzone) / (1 - deadzone));
            }

            // Button and gamepad contributions are added without clamping, so with both active
            // moveX and moveY can exceed 1.
            moveX = moveXButton + moveInput.x;
            moveY = moveYButton + moveInput.y;
            // Mouse deltas are used raw. Only the gamepad look value passes through
            // AccelerateInput.
            lookX = Input.GetAxisRaw("Mouse X") + AccelerateInput(lookInput.x);
            lookY = Input.GetAxisRaw("Mouse Y") + AccelerateInput(lookInput.y);
            // zooming_now keeps zoom held after the on-screen toggle, independent of the trigger
            // or the Zoom button.
            if (Input.GetAxisRaw("Xbox L Trigger") > 0.1f || Input.GetButton("Zoom") || zooming_now) {
                zoomHold = true;
            }
            else {
                zoomHold = false;
            }

            // Hold mirrors the axis each frame, while Press is true only on the first frame a
            // direction is seen. Moving straight from right to left clears the right latch, so a
            // later right push raises a press again.
            if (Input.GetAxis("Xbox Dpad X") > 0) {
                xboxDpadRightHold = true;
                xboxDpadLeftHold = false;
                xbdpLstate = false;
                if (xbdpRstate != true) {
                    xboxDpadRightPress = true;
                    xbdpRstate = true;
                }
                else {
                    xboxDpadRightPress = false;
                }
            }
            else if (Input.GetAxis("Xbox Dpad X") < 0) {
                xboxDpadRightHold = false;
                xboxDpadLeftHold = true;
                xbdpRstate = false;
                if (xbdpLstate != true) {
                    xboxDpadLeftPress = true;
                    xbdpLstate = true;
                }
                else {
                    xboxDpadLeftPress = false;
                }
            }
            else {
                // Axis at rest: every hold, press and latch for this axis is cleared.
                xboxDpadRightHold = false;
                xboxDpadLeftHold = false;
                xboxDpadRightPress = false;
                xboxDpadLeftPress = false;
                xbdpLstate = false;
                xbdpRstate = false;
            }
            // The vertical d-pad uses the same hold, press and latch scheme as the horizontal one.
            if (Input.GetAxis("Xbox Dpad Y") > 0) {
                xboxDpadUpHold = true;
                xboxDpadDownHold = false;
                xbdpDstate = false;
                if (xbdpUstate != true) {
                    xboxDpadUpPress = true;
                    xbdpUstate = true;
                }
                else {
                    xboxDpadUpPress = false;
                }
            }
            else if (Input.GetAxis("Xbox Dpad Y") < 0) {
                xboxDpadUpHold = false;
                xboxDpadDownHold = true;
                xbdpUstate = false;
                if (xbdpDstate != true) {
                    xboxDpadDownPress = true;
                    xbdpDstate = true;
                }
                else {
                    xboxDpadDownPress = false;
                }
            }
            else {
                xboxDpadUpHold = false;
                xboxDpadDownHold = false;
                xboxDpadUpPress = false;
                xboxDpadDownPress = false;
                xbdpUstate = false;
                xbdpDstate = false;
            }
            mouseWheel = Input.GetAxis("Mouse Scroll Wheel");
            // Reload latches: Update only ever sets reloadPress to true and never clears it.
            if (reloadPress != true) reloadPress = Input.GetButtonDown("Reload");
        }
        else {
            // With no FPSPlayer, or while restarting, only fireHold is cleared. Every other flag
            // keeps its last value.
            fireHold = false;
        }
    }


    /// <summary>
    /// Down/Up pairs for on-screen buttons. In joystick mode, Update overwrites these four holds
    /// every frame from the stick.
    /// </summary>
    public void left_button_Down() { leftHold = true; }
    public void left_button_Up() { leftHold = false; }

    public void right_button_Down() { rightHold = true; }
    public void right_button_Up() { rightHold = false; }

    public void forward_button_Down() { forwardHold = true; }
    public void forward_button_Up() { forwardHold = false; }

    public void back_button_Down() { backHold = true; }
    public void back_button_Up() { backHold = false; }

    /// <summary>
    /// fire_gun_now is a separate flag from fireHold, which fireNow and firestop set.
    /// </summary>
    public void fire_gun_down() { fire_gun_now = true; }
    public void fire_gun_up() { fire_gun_now = false; }

    /// <summary>
    /// Flips the zoom state that Update treats as held, then syncs the sniper slider to it.
    /// </summary>
    public void zoom_toggle_Pressed() {
        zooming_now = !zooming_now;
        CheckIfShouldEnableZoomSlider();
    }

    /// <summary>
    /// Acts only when currentWeapon is 4 or 5. For any other weapon the slider is left as it was.
    /// </summary>
    public void CheckIfShouldEnableZoomSlider() {
        if (playerWeaponsHandler.currentWeapon == 4 || playerWeaponsHandler.currentWeapon == 5) {
            if (zooming_now) {
                sliderForSniper.SetActive(true);
            }
            else {
                sliderForSniper.SetActive(false);
            }
        }
    }

    public void sprintButton_Down() { sprintHold = true; }
    public void sprintButton_Up() { sprintHold = false; }

    public void crouch_Button_Down() { crouchHold = true; }
    public void crouch_Button_Up() { crouchHold = false; }

    public void prone_Button_Down() { proneHold = true; }
    public void prone_Button_Up() { proneHold = false; }

    /// <summary>
    /// jumpPress stays true for as long as the button is held.
    /// </summary>
    public void jump_Button_Down() { jumpPress = true; }
    public void jump_Button_Up() { jumpPress = false; }

    /// <summary>
    /// Each call flips holsterPress.
    /// </summary>
    public void holster_weapon() {
        if (holsterPress != true) holsterPress = true;
        else holsterPress = false;
    }

    /// <summary>
    /// Sets the hold for the current state and shows the sprite of the state that follows. State 1
    /// sets crouch and shows prone, 2 sets prone and shows stand, and 3 sets prone and shows
    /// crouch. Any other playerState does nothing.
    /// </summary>
    public void ChangePlayerStateButtonDown() {
        if (playerState == 1) {
            crouch_Button_Down();
            changeStateButton.sprite = proneSprite;
        }
        else if (playerState == 2) {
            prone_Button_Down();
            changeStateButton.sprite = standSprite;
        }
        else if (playerState == 3) {
            prone_Button_Down();
            changeStateButton.sprite = crouchSprite;
        }
    }

    /// <summary>
    /// Clears the hold set on the press and advances playerState, so Down and Up must come in
    /// pairs. From 3 the value goes to 0 and the increment brings it back to 1. A value outside 1–3
    /// is just incremented.
    /// </summary>
    public void ChangePlayerStateButtonUp() {
        if (playerState == 1) {
            crouch_Button_Up();
        }
        else if (playerState == 2) {
            prone_Button_Up();
        }
        else if (playerState == 3) {
            prone_Button_Up();
            playerState = 0;
        }
        playerState++;
    }

    /// <summary>
    /// Order matters: weaponNo is advanced first, so get_weapon raises the flag for the new gun and
    /// the button then previews the gun after it.
    /// </summary>
    public void change_weapon() {
        enableNextWeapon();
        get_weapon(weaponNo);
    }

    /// <summary>
    /// Cycles 1→2→3→1, skipping guns that are not owned. From 1 with only gun 3 owned it goes to 3,
    /// and if no other gun is owned weaponNo stays put.
    /// </summary>
    void enableNextWeapon() {
        if (weaponNo == 1) {
            if (isGun2) {
                weaponNo = 2;
            }
            else if (isGun3) {
                weaponNo = 3;
            }
        }
        else if (weaponNo == 2) {
            if (isGun3) {
                weaponNo = 3;
            }
            else if (isGun1) {
                weaponNo = 1;
            }
        }
        else if (weaponNo == 3) {
            if (isGun1) {
                weaponNo = 1;
            }
        }
    }

    /// <summary>
    /// Picks the sprite using the same choices enableNextWeapon would make, so the button previews
    /// the next gun. When no other gun is owned the sprite is left unchanged.
    /// </summary>
    void enableNextWeaponImage() {
        if (weaponNo == 1) {
            if (isGun2) {
                changeWeaponButton.sprite = shotgunImage;
            }
            else if (isGun3) {
                changeWeaponButton.sprite = akImage;
            }
        }
        else if (weaponNo == 2) {
            if (isGun3) {
                changeWeaponButton.sprite = akImage;
            }
            else if (isGun1) {
                changeWeaponButton.sprite = mp5Image;
            }
        }
        else if (weaponNo == 3) {
            if (isGun1) {
                changeWeaponButton.sprite = mp5Image;
            }
        }
    }

    /// <summary>
    /// Raises exactly one of the three selection flags for 1–3, clears all three for 4, and leaves
    /// them untouched for any other value. Nothing here resets a flag after it is read.
    /// </summary>
    void get_weapon(int weapon) {
        if (weapon == 1) {
            selectWeap1Press = true;
            selectWeap2Press = false;
            selectWeap3Press = false;
        }
        else if (weapon == 2) {
            selectWeap1Press = false;
            selectWeap2Press = true;
            selectWeap3Press = false;

        }
        else if (weapon == 3) {
            selectWeap1Press = false;
            selectWeap2Press = false;
            selectWeap3Press = true;
        }
        else if (weapon == 4) {
            selectWeap1Press = false;
            selectWeap2Press = false;
            selectWeap3Press = false;
        }
        enableNextWeaponImage();
    }

    IEnumerator delayed_call_guards() {
        yield return new WaitForSeconds(2);
    }

    public void fireNow() { fireHold = true; }
    public void firestop() { fireHold = false; }


    public void reload_gun() {
        reloadPress = true;
    }

    IEnumerator reload_done() {
        reloadPress = true;
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Squares the magnitude while keeping the sign, then scales by frame time; the 0.25 and 4
    /// cancel, leaving input * |input| * smoothDeltaTime * 60. At 60 fps an input of 0.5 gives
    /// about 0.25 and -1 gives about -1, so small tilts turn slowly and full tilt turns at full
    /// rate.
    /// </summary>
    float AccelerateInput(float input) {
        return 0.25f * input * (Mathf.Abs(input) * 4) * Time.smoothDeltaTime * 60f;
    }
}
