/*
 * Drives player one's car from touch buttons and input axes, and reacts to boundary, car, tree and
 * off-track hits with speed cuts, damage and speed caps. Most driving state lives in static fields
 * (speed, speed cap, boost flag, damage, turning flags), which the physics callbacks, the boost
 * coroutine and Update all read and write. Each frame Update runs CarControls and then refreshes
 * the damage gauge, speedometer, boost count and engine pitch, and it starts CarDestroyed once the
 * damage reaches the last gauge slot. Start sets up the camera and HUD and the boost count, then
 * after a delay enables engine sound and starts FlashText once per second.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Serializable so Unity can save the inspector values. The static fields are shared by every
/// instance and are not saved, because they are marked NonSerialized.
/// </summary>
[Serializable]
public class Player01 : MonoBehaviour
{
    /// <summary>
    /// Set false by CarDestroyed. While it is false, CarControls only brakes the car to a stop and
    /// unwinds its rotation.
    /// </summary>
    [NonSerialized] public static bool g_bPlayer01Active;
    /// <summary>
    /// CarControls clears both turning flags once speed is at or below 0.1. AnimateCrash reads the
    /// left flag to choose its first frame.
    /// </summary>
    [NonSerialized] public static bool g_bPlayerOneIsTurningLeft = false;
    [NonSerialized] public static bool g_bPlayerOneIsTurningRight = false;
    /// <summary>
    /// Turn rates in degrees per second, applied through Rotate times deltaTime. Building up one
    /// side's rate resets the other side's rate to zero.
    /// </summary>
    [NonSerialized] public static float g_fRotationSpeedLeft = 0f;
    [NonSerialized] public static float g_fRotationSpeedRight = 0f;
    /// <summary>
    /// Forward speed in units per second. Collisions halve it, and the speedometer shows it
    /// multiplied by 4.
    /// </summary>
    [NonSerialized] public static float g_fSpeed = 0f;
    /// <summary>
    /// Used two ways: CarControls scales it by fSpeedMultiplier and deltaTime, and CancelBoost adds
    /// it to the speed unscaled.
    /// </summary>
    [NonSerialized] public static float g_fAcceleration = 0.2f;
    [NonSerialized] public static float g_fCarLowSpeed = 10;
    [NonSerialized] public static float g_fCarMediumSpeed = 25;
    /// <summary>
    /// Current speed cap. The triggers, NitrousBoost and CancelBoost replace it with fOnTrackSpeed
    /// or fOffTrackSpeed, plus fBoostSpeed while boosting.
    /// </summary>
    [NonSerialized] public static float g_fMaxSpeed = 50;
    [NonSerialized] public static bool g_bBoostEnabled = false;
    [NonSerialized] public static bool g_bTreeHit = false;
    /// <summary>
    /// Reset to 0 in Start. Hits raise it only while it is below tDamageBarTextureArray.Length, so
    /// it can reach the array length but never go past it.
    /// </summary>
    [NonSerialized] public static int iPlayerOneDamage;
    [NonSerialized] public static bool g_bCarIsCrashing = false;
    [NonSerialized] public static bool g_bDisplayFPS = false;
    /// <summary>
    /// Looked up in Start. FlashText reads the Finished flag of the first entry in its Racers list.
    /// </summary>
    [NonSerialized] public static PositioningScript PosScript = null;
    public Transform P1Car;
    public GUITexture DamageGuage;
    /// <summary>
    /// Damage gauge images, indexed by the damage count. The last two slots mark the damaged and
    /// destroyed states.
    /// </summary>
    public Texture2D[] tDamageBarTextureArray = new Texture2D[11];
    public GUITexture DamageCritical;
    public Texture2D DamageCriticalTexture;
    public Texture2D CarDestroyedTexture;
    /// <summary>
    /// Set by UpdateDamageGuage. Update starts CarDestroyed the first time it sees this flag set.
    /// </summary>
    public bool bCarDestroyed;
    public float fOffTrackSpeed = 20f;
    public float fOnTrackSpeed = 50f;
    /// <summary>
    /// Remaining boosts. Start sets the count, and each NitrousBoost uses one.
    /// </summary>
    [NonSerialized] public static int iBoostShots;
    public float fBoostSpeed = 25;
    public float fBoostAcceleration = 1;
    public float fDecceleration = 0.1f;
    public float fBrakeForce = 0.5f;
    /// <summary>
    /// Hits at or above this speed add damage.
    /// </summary>
    public float fMinimumDamageSpeed = 15;
    /// <summary>
    /// A tree hit below this speed halves the speed without adding damage.
    /// </summary>
    public float fLowSpeedCrash = 5f;
    public GUIText Player01Speedo;
    public GUIText Player01SpeedoShadow;
    public GUIText Player01BoostGuage;
    public GUIText Player01BoostGuageShadow;
    public float idlePitch = 1;
    public float fEngineDelay;
    public AudioClip EngineNote;
    public bool bDebugModeOn;
    public GUITexture PlayerPositionDisplay;
    public Texture2D Position1;
    public Texture2D Position2;
    public Texture2D Position3;
    public Texture2D Position4;
    public Texture2D Position5;
    public Texture2D Position6;
    public Texture2D Position7;
    public Texture2D Position8;
    public Camera P1Camera;
    public float fSpeedMultiplier = 75;
    public float fBrakeMultiplier = 75;
    public bool bEngineSoundPlaying;
    /// <summary>
    /// Speed times 4, truncated to an integer for the speedometer text.
    /// </summary>
    private int iDisplaySpeed;
    public GUITexture LoadingBanner;
    public GameObject CrashViewThis;
    public Texture2D CrashAngle01;
    public Texture2D CrashAngle02;
    public Texture2D CrashAngle03;
    public Texture2D CrashAngle04;
    public Texture2D CrashAngle05;
    public Texture2D CrashAngle06;
    public Texture2D CrashAngle07;
    public Texture2D CrashAngle08;
    /// <summary>
    /// Damage is in the second-to-last gauge slot or beyond. This flag makes FlashText blink the
    /// warning.
    /// </summary>
    private bool bCarIsDamaged;
    /// <summary>
    /// Only set while boost is off. When no gas or brake input is given, coasting off track uses
    /// the stronger brake force.
    /// </summary>
    private bool bCarIsOffTrack;
    /// <summary>
    /// Makes sure the CarDestroyed coroutine is started only once.
    /// </summary>
    private bool bCarDestroyedRunning;
    /// <summary>
    /// Counts boosts, so that each boost's timer can tell whether a newer boost has started since.
    /// </summary>
    private int iBoostNumber;
    private float fCrashAnimationSpeed = 0.05f;
    private float fRotationAcceleration = 3;
    /// <summary>
    /// Turn-rate ceiling. CarControls picks it from the current speed band every frame.
    /// </summary>
    private float fMaxRotationSpeed;
    private float fRotationDecceleration = 3;
    /// <summary>
    /// OnGUI rebuilds the touch button flags from the current touches each time it runs.
    /// </summary>
    public bool bGasButtonPressed;
    public bool bBrakeButtonPressed;
    public bool bLeftButtonPressed;
    public bool bRightButtonPressed;
    public bool bBoostButtonPressed;
    public GUITexture GasButton;
    public GUITexture BrakeButton;
    public GUITexture BoostButton;
    public GUITexture TurnLeft;
    public GUITexture TurnRight;
    /// <summary>
    /// Runs every physics step while the car is touching a boundary. CancelBoost first adds 0.2 to
    /// the speed, then damage is checked, then the speed is halved. Example: 30 becomes 30.2, which
    /// is at least 15, so damage goes up by one and speed drops to 15.1. On the next step 15.3 adds
    /// damage again and speed drops to 7.65.
    /// </summary>
    public virtual void OnCollisionStay(Collision other)
    {
        if (other.gameObject.CompareTag("Boundaries"))
        {
            this.CancelBoost();
            // No damage in time-trial mode, and no damage once the count has reached the array
            // length.
            if (!(Player01.g_fSpeed < this.fMinimumDamageSpeed) && Player01.iPlayerOneDamage < this.tDamageBarTextureArray.Length && GameSetup.g_eGameMode != GameMode.SinglePlayerTT)
            {
                ++Player01.iPlayerOneDamage;
            }
            Player01.g_fSpeed = Player01.g_fSpeed / 2;
        }
    }

    /// <summary>
    /// The speed is halved before CancelBoost adds to it, and the damage check uses that reduced
    /// speed. Example: 40 becomes 20.2, so damage is added if difficulty is at least 2. A speed of
    /// 25 becomes 12.7, so no damage is added.
    /// </summary>
    public virtual void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Player01.g_fSpeed = Player01.g_fSpeed / 2;
            this.CancelBoost();
            // Starts the crash animation only if one is not already running, so two runs never
            // overlap.
            if (!Player01.g_bCarIsCrashing)
            {
                StartCoroutine(this.AnimateCrash());
            }
            if (GameSetup.g_iDifficulty >= 2 && !(Player01.g_fSpeed < this.fMinimumDamageSpeed) && Player01.iPlayerOneDamage < this.tDamageBarTextureArray.Length)
            {
                ++Player01.iPlayerOneDamage;
            }
        }
    }

    /// <summary>
    /// Tree contact always cancels boost. Below fLowSpeedCrash the speed is halved with no damage.
    /// From fLowSpeedCrash up to fMinimumDamageSpeed nothing else happens. At or above
    /// fMinimumDamageSpeed, damage is added and the speed is halved.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Trees"))
        {
            this.CancelBoost();
            if (Player01.g_fSpeed < this.fLowSpeedCrash)
            {
                Player01.g_bTreeHit = true;
                Player01.g_fSpeed = Player01.g_fSpeed / 2;
            }
            else if (!(Player01.g_fSpeed < this.fMinimumDamageSpeed))
            {
                Player01.g_bTreeHit = true;
                if (Player01.iPlayerOneDamage < this.tDamageBarTextureArray.Length && GameSetup.g_eGameMode != GameMode.SinglePlayerTT)
                {
                    ++Player01.iPlayerOneDamage;
                }
                Player01.g_fSpeed = Player01.g_fSpeed / 2;
            }
            Player01.g_bTreeHit = false;
        }
    }

    /// <summary>
    /// Leaving an off-track area restores the on-track cap, with boost speed added if a boost is
    /// active.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("OffTrack"))
        {
            if (!Player01.g_bBoostEnabled)
            {
                Player01.g_fMaxSpeed = this.fOnTrackSpeed;
                this.bCarIsOffTrack = false;
            }
            else
            {
                Player01.g_fMaxSpeed = this.fOnTrackSpeed + this.fBoostSpeed;
                this.bCarIsOffTrack = false;
            }
        }
    }

    /// <summary>
    /// While boosting, the off-track flag is left as it is, so the stronger off-track slowdown does
    /// not apply.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("OffTrack"))
        {
            if (!Player01.g_bBoostEnabled)
            {
                this.bCarIsOffTrack = true;
                Player01.g_fMaxSpeed = this.fOffTrackSpeed;
            }
            else
            {
                Player01.g_fMaxSpeed = this.fOffTrackSpeed + this.fBoostSpeed;
            }
        }
    }

    /// <summary>
    /// Runs as a coroutine so that the engine sound can start after fEngineDelay seconds.
    /// </summary>
    public virtual IEnumerator Start()
    {
        this.P1Camera.rect = new Rect(0, 0, 1, 1);
        this.P1Camera.fieldOfView = 29;
        this.P1Camera.farClipPlane = 220;
        Quaternion cameraRotation = this.P1Camera.transform.rotation;
        cameraRotation.x = this.transform.rotation.x;
        this.P1Camera.transform.rotation = cameraRotation;
        cameraRotation = this.P1Camera.transform.rotation;
        cameraRotation.y = this.transform.rotation.y;
        this.P1Camera.transform.rotation = cameraRotation;
        cameraRotation = this.P1Camera.transform.rotation;
        cameraRotation.z = this.transform.rotation.z;
        this.P1Camera.transform.rotation = cameraRotation;
        Vector3 cameraPosition = this.P1Camera.transform.position;
        // Places the camera 1.85 units above the car.
        cameraPosition.y = this.transform.position.y + 1.85f;
        this.P1Camera.transform.position = cameraPosition;
        // Uses integer division. The banner is half the screen height wide and one eighth high,
        // and its x offset of minus half its width centres it. Example: a screen height of 768
        // gives a width of 384, a height of 96 and an x offset of -192.
        this.LoadingBanner.pixelInset = new Rect(-(Screen.height / 2) / 2, 0, Screen.height / 2, Screen.height / 8);
        this.LoadingBanner.active = false;
        Vector3 bannerPosition = this.LoadingBanner.transform.position;
        bannerPosition.y = 0.3f;
        this.LoadingBanner.transform.position = bannerPosition;
        // The warning image is half the screen width wide, starting a quarter of the way in, so it
        // sits centred horizontally.
        this.DamageCritical.guiTexture.pixelInset = new Rect(Screen.width / 4, Screen.height / 2, Screen.width / 2, Screen.height / 4);
        Player01.PosScript = (PositioningScript)GameObject.Find("CheckPointsStart").GetComponent("PositioningScript");
        Player01.g_fRotationSpeedLeft = 0;
        Player01.g_fRotationSpeedRight = 0;
        Player01.g_bCarIsCrashing = false;
        Player01.iPlayerOneDamage = 0;
        this.bEngineSoundPlaying = false;
        // Sets the boost count: time trial gets 5, and difficulty 0, 1 and 2 get 7, 5 and 3. Any
        // other difficulty leaves the static count at its earlier value.
        if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
        {
            Player01.iBoostShots = 5;
        }
        else
        {
            if (GameSetup.g_iDifficulty == 0)
            {
                Player01.iBoostShots = 7;
            }
            else
            {
                if (GameSetup.g_iDifficulty == 1)
                {
                    Player01.iBoostShots = 5;
                }
                else
                {
                    if (GameSetup.g_iDifficulty == 2)
                    {
                        Player01.iBoostShots = 3;
                    }
                }
            }
        }
        // Starts the race with the on-track speed cap.
        Player01.g_fMaxSpeed = this.fOnTrackSpeed;
        this.PlayerPositionDisplay.guiTexture.pixelInset = new Rect(0, 0, Screen.width / 16, Screen.height / 10);
        UnityEngine.Object.Instantiate(this.PlayerPositionDisplay);
        this.audio.clip = this.EngineNote;
        this.audio.pitch = this.idlePitch;
        this.audio.pan = 0;
        // After the delay, this only sets the flag. UpdateEnginePitch is what starts playback once
        // the flag is set and sound effects are on.
        yield return new WaitForSeconds(this.fEngineDelay);
        if (GameSetup.g_bSoundFX)
        {
            this.bEngineSoundPlaying = true;
        }
        // FlashText runs immediately and then once per second.
        this.InvokeRepeating("FlashText", 0f, 1f);
    }

    /// <summary>
    /// Within one touch, gas beats brake and left beats right. Across several touches, a later
    /// touch on the opposite button overrides the earlier one. Example: touch A on gas and touch B
    /// on brake leave only brake set.
    /// </summary>
    public virtual void OnGUI()
    {
        this.bGasButtonPressed = false;
        this.bBrakeButtonPressed = false;
        this.bBoostButtonPressed = false;
        this.bLeftButtonPressed = false;
        this.bRightButtonPressed = false;
        foreach (Touch touch in Input.touches)
        {
            if (this.GasButton.HitTest(touch.position))
            {
                this.bGasButtonPressed = true;
                this.bBrakeButtonPressed = false;
            }
            else
            {
                if (this.BrakeButton.HitTest(touch.position))
                {
                    this.bBrakeButtonPressed = true;
                    this.bGasButtonPressed = false;
                }
            }
            if (this.BoostButton.HitTest(touch.position))
            {
                this.bBoostButtonPressed = true;
            }
            if (this.TurnLeft.HitTest(touch.position))
            {
                this.bLeftButtonPressed = true;
                this.bRightButtonPressed = false;
            }
            else
            {
                if (this.TurnRight.HitTest(touch.position))
                {
                    this.bRightButtonPressed = true;
                    this.bLeftButtonPressed = false;
                }
            }
        }
    }

    /// <summary>
    /// CarControls runs first, so the HUD updates in the same frame show this frame's speed.
    /// </summary>
    public virtual void Update()
    {
        this.CarControls();
        this.UpdateDamageGuage();
        this.UpdateSpeedo();
        this.UpdateBoostGuage();
        this.UpdateEnginePitch();
        if (this.bCarDestroyed && !this.bCarDestroyedRunning)
        {
            this.bCarDestroyedRunning = true;
            StartCoroutine(this.CarDestroyed());
        }
    }

    /// <summary>
    /// Does nothing while the game is paused. Otherwise it starts boosts, updates the speed and
    /// moves the car by the new speed times deltaTime, then sets the turn-rate ceiling and applies
    /// steering.
    /// </summary>
    public virtual void CarControls()
    {
        if (!LevelSetup.g_bGameIsPaused)
        {
            if (Player01.g_bPlayer01Active)
            {
                // A boost starts on the key press or the touch button, but only with shots left,
                // no boost running and the car intact.
                if (Player01.iBoostShots > 0 && Input.GetButtonDown("BoostP1") && !Player01.g_bBoostEnabled && !this.bCarDestroyed || Player01.iBoostShots > 0 && this.bBoostButtonPressed && !Player01.g_bBoostEnabled && !this.bCarDestroyed)
                {
                    StartCoroutine(this.NitrousBoost());
                }
                if (!(Player01.g_fSpeed > 0.1f))
                {
                    Player01.g_bPlayerOneIsTurningLeft = false;
                    Player01.g_bPlayerOneIsTurningRight = false;
                }
                if (!this.bCarDestroyed)
                {
                    // Gas only accelerates below the cap, at 0.2 × 75 = 15 units per second
                    // squared. When the car is at the cap with gas held, control falls through to
                    // the braking or coasting branches below.
                    if (!(Player01.g_fSpeed >= Player01.g_fMaxSpeed) && this.bGasButtonPressed || !(Player01.g_fSpeed >= Player01.g_fMaxSpeed) && Input.GetAxis("GasP1") != 0)
                    {
                        Player01.g_fSpeed = Player01.g_fSpeed + Player01.g_fAcceleration * this.fSpeedMultiplier * Time.deltaTime;
                        this.transform.Translate(0, 0, Player01.g_fSpeed * Time.deltaTime);
                    }
                    else if (this.bBrakeButtonPressed || Input.GetAxis("BrakeP1") != 0)
                    {
                        // Braking clears the boost flag but leaves the raised cap in place. The
                        // boost timer or CancelBoost resets the cap later.
                        Player01.g_bBoostEnabled = false;
                        if (!(Player01.g_fSpeed <= 0))
                        {
                            Player01.g_fSpeed = Player01.g_fSpeed - this.fBrakeForce * this.fBrakeMultiplier * Time.deltaTime;
                            this.transform.Translate(0, 0, Player01.g_fSpeed * Time.deltaTime);
                        }
                    }
                    else if (this.bCarIsOffTrack)
                    {
                        // Off-track coasting slows by 0.5 × 75 = 37.5 per second squared, against
                        // 7.5 for normal coasting.
                        if (!(Player01.g_fSpeed <= 0))
                        {
                            Player01.g_fSpeed = Player01.g_fSpeed - this.fBrakeForce * this.fBrakeMultiplier * Time.deltaTime;
                            this.transform.Translate(0, 0, Player01.g_fSpeed * Time.deltaTime);
                        }
                    }
                    else if (!(Player01.g_fSpeed <= 0))
                    {
                        Player01.g_fSpeed = Player01.g_fSpeed - this.fDecceleration * this.fSpeedMultiplier * Time.deltaTime;
                        this.transform.Translate(0, 0, Player01.g_fSpeed * Time.deltaTime);
                    }
                }
                else if (this.bCarDestroyed && !(Player01.g_fSpeed <= 0))
                {
                    Player01.g_fSpeed = Player01.g_fSpeed - this.fDecceleration * this.fSpeedMultiplier * Time.deltaTime;
                    this.transform.Translate(0, 0, Player01.g_fSpeed * Time.deltaTime);
                }

                // Turn-rate ceiling by speed band: 75 below 10, then 5 less for each further band
                // of 10, down to 50 from 50 upward. Negative speeds also get 50. Example: a speed
                // of 35 gives 60.
                if (!(Player01.g_fSpeed < 0) && !(Player01.g_fSpeed >= 10))
                {
                    this.fMaxRotationSpeed = 75;
                }
                else if (!(Player01.g_fSpeed < 10) && !(Player01.g_fSpeed >= 20))
                {
                    this.fMaxRotationSpeed = 70;
                }
                else if (!(Player01.g_fSpeed < 20) && !(Player01.g_fSpeed >= 30))
                {
                    this.fMaxRotationSpeed = 65;
                }
                else if (!(Player01.g_fSpeed < 30) && !(Player01.g_fSpeed >= 40))
                {
                    this.fMaxRotationSpeed = 60;
                }
                else if (!(Player01.g_fSpeed < 40) && !(Player01.g_fSpeed >= 50))
                {
                    this.fMaxRotationSpeed = 55;
                }
                else
                {
                    this.fMaxRotationSpeed = 50;
                }

                // Steering only works while the car moves forward. The turn rate builds at 3 × 75
                // = 225 degrees per second squared, reaching 75 in about a third of a second.
                if (!(Player01.g_fSpeed <= 0))
                {
                    if (Input.GetAxis("SteeringP1") < 0 || this.bLeftButtonPressed)
                    {
                        Player01.g_bPlayerOneIsTurningLeft = true;
                        Player01.g_bPlayerOneIsTurningRight = false;
                        // The rate only stops rising once it reaches the ceiling. It is not
                        // lowered when the ceiling drops to a smaller band.
                        if (!(Player01.g_fRotationSpeedLeft >= this.fMaxRotationSpeed))
                        {
                            Player01.g_fRotationSpeedRight = 0;
                            Player01.g_fRotationSpeedLeft = Player01.g_fRotationSpeedLeft + this.fRotationAcceleration * this.fSpeedMultiplier * Time.deltaTime;
                        }
                        this.transform.Rotate(0, -Player01.g_fRotationSpeedLeft * Time.deltaTime, 0);
                    }
                    else if (Input.GetAxis("SteeringP1") > 0 || this.bRightButtonPressed)
                    {
                        Player01.g_bPlayerOneIsTurningLeft = false;
                        Player01.g_bPlayerOneIsTurningRight = true;
                        if (!(Player01.g_fRotationSpeedRight >= this.fMaxRotationSpeed))
                        {
                            Player01.g_fRotationSpeedLeft = 0;
                            Player01.g_fRotationSpeedRight = Player01.g_fRotationSpeedRight + this.fRotationAcceleration * this.fSpeedMultiplier * Time.deltaTime;
                        }
                        this.transform.Rotate(0, Player01.g_fRotationSpeedRight * Time.deltaTime, 0);
                    }
                    else
                    {
                        Player01.g_bPlayerOneIsTurningLeft = false;
                        Player01.g_bPlayerOneIsTurningRight = false;
                        if (!(Player01.g_fRotationSpeedLeft <= 0))
                        {
                            Player01.g_fRotationSpeedLeft = Player01.g_fRotationSpeedLeft - this.fRotationDecceleration * this.fSpeedMultiplier * Time.deltaTime;
                            this.transform.Rotate(0, -Player01.g_fRotationSpeedLeft * Time.deltaTime, 0);
                        }
                        if (!(Player01.g_fRotationSpeedRight <= 0))
                        {
                            Player01.g_fRotationSpeedRight = Player01.g_fRotationSpeedRight - this.fRotationDecceleration * this.fSpeedMultiplier * Time.deltaTime;
                            this.transform.Rotate(0, Player01.g_fRotationSpeedRight * Time.deltaTime, 0);
                        }
                    }
                }
            }
            else if (!(Player01.g_fSpeed <= 0))
            {
                Player01.g_fSpeed = Player01.g_fSpeed - this.fBrakeForce * this.fBrakeMultiplier * Time.deltaTime;
                this.transform.Translate(0, 0, Player01.g_fSpeed * Time.deltaTime);
                Player01.g_bPlayerOneIsTurningLeft = false;
                Player01.g_bPlayerOneIsTurningRight = false;
                if (!(Player01.g_fRotationSpeedLeft <= 0))
                {
                    Player01.g_fRotationSpeedLeft = Player01.g_fRotationSpeedLeft - this.fRotationDecceleration * this.fSpeedMultiplier * Time.deltaTime;
                    this.transform.Rotate(0, -Player01.g_fRotationSpeedLeft * Time.deltaTime, 0);
                }
                if (!(Player01.g_fRotationSpeedRight <= 0))
                {
                    Player01.g_fRotationSpeedRight = Player01.g_fRotationSpeedRight - this.fRotationDecceleration * this.fSpeedMultiplier * Time.deltaTime;
                    this.transform.Rotate(0, Player01.g_fRotationSpeedRight * Time.deltaTime, 0);
                }
            }
        }
    }

    /// <summary>
    /// With 11 textures, damage 0–8 shows a normal texture, damage 9 marks the car damaged, and
    /// damage 10 or more marks it destroyed. The fixed index 10 covers a damage count of 11, which
    /// the hit handlers can reach.
    /// </summary>
    public virtual void UpdateDamageGuage()
    {
        if (Player01.iPlayerOneDamage < this.tDamageBarTextureArray.Length - 2)
        {
            this.bCarIsDamaged = false;
            this.DamageGuage.texture = this.tDamageBarTextureArray[Player01.iPlayerOneDamage];
        }
        else if (Player01.iPlayerOneDamage >= this.tDamageBarTextureArray.Length - 2 && Player01.iPlayerOneDamage < this.tDamageBarTextureArray.Length - 1)
        {
            this.bCarIsDamaged = true;
            this.DamageGuage.texture = this.tDamageBarTextureArray[Player01.iPlayerOneDamage];
        }
        else
        {
            this.bCarIsDamaged = true;
            this.bCarDestroyed = true;
            this.DamageGuage.texture = this.tDamageBarTextureArray[10];
        }
    }

    /// <summary>
    /// Shows speed times 4, zero-padded to three digits. Example: a speed of 2.4 gives "009 " and a
    /// speed of 12 gives "048 ". Values of 199 and 200 both show 202, and values above 200 are
    /// printed as they are.
    /// </summary>
    public virtual void UpdateSpeedo()
    {
        if (!LevelSetup.g_bGameIsPaused)
        {
            this.iDisplaySpeed = (int)(Player01.g_fSpeed * 4);
            if (this.iDisplaySpeed >= 0 && this.iDisplaySpeed < 10)
            {
                this.Player01Speedo.text = "00" + this.iDisplaySpeed + " ";
                this.Player01SpeedoShadow.text = "00" + this.iDisplaySpeed + " ";
            }
            else if (this.iDisplaySpeed >= 10 && this.iDisplaySpeed < 100)
            {
                this.Player01Speedo.text = "0" + this.iDisplaySpeed + " ";
                this.Player01SpeedoShadow.text = "0" + this.iDisplaySpeed + " ";
            }
            else if (this.iDisplaySpeed >= 100 && this.iDisplaySpeed < 199)
            {
                this.Player01Speedo.text = this.iDisplaySpeed + " ";
                this.Player01SpeedoShadow.text = this.iDisplaySpeed + " ";
            }
            else if (this.iDisplaySpeed == 199 || this.iDisplaySpeed == 200)
            {
                this.Player01Speedo.text = 202 + " ";
                this.Player01SpeedoShadow.text = 202 + " ";
            }
            else if (!(Player01.g_fSpeed >= 0))
            {
                this.Player01Speedo.text = "000";
                this.Player01SpeedoShadow.text = "000";
            }
            else
            {
                this.Player01Speedo.text = this.iDisplaySpeed + " ";
                this.Player01SpeedoShadow.text = this.iDisplaySpeed + " ";
            }
        }
    }

    /// <summary>
    /// Compares the speed with idlePitch, which is 1 by default. Above that, pitch is 1 + speed ×
    /// 0.02, so a speed of 50 gives a pitch of 2. Pausing the game pauses the engine sound, and
    /// unpausing restarts it only if the sound is enabled.
    /// </summary>
    public virtual void UpdateEnginePitch()
    {
        if (!LevelSetup.g_bGameIsPaused && GameSetup.g_bSoundFX)
        {
            if (!(Player01.g_fSpeed <= this.idlePitch))
            {
                this.audio.pitch = Player01.g_fSpeed * 0.02f + 1f;
            }
            else
            {
                this.audio.pitch = this.idlePitch;
            }
        }
        if (LevelSetup.g_bGameIsPaused)
        {
            this.audio.Pause();
        }
        else if (this.audio.isPlaying == false && GameSetup.g_bSoundFX && this.bEngineSoundPlaying)
        {
            this.audio.Play();
        }
    }

    /// <summary>
    /// Adds fBoostSpeed to the current cap, so an on-track cap of 50 becomes 75. After 3 seconds
    /// the boost is cancelled only if no newer boost has started. Example: a collision cancels
    /// boost 1 and boost 2 starts, so boost 1's timer then leaves boost 2 running.
    /// </summary>
    public virtual IEnumerator NitrousBoost()
    {
        Player01.g_bBoostEnabled = true;
        int iThisBoost = ++this.iBoostNumber;
        --Player01.iBoostShots;
        Player01.g_fMaxSpeed = Player01.g_fMaxSpeed + this.fBoostSpeed;
        Player01.g_fSpeed = Player01.g_fSpeed + this.fBoostAcceleration;
        yield return new WaitForSeconds(3f);
        if (iThisBoost == this.iBoostNumber)
        {
            this.CancelBoost();
        }
    }

    /// <summary>
    /// Always resets the cap to the on-track value. While the car stays off track, OnTriggerStay
    /// puts the off-track cap back on the next physics step. Also adds a flat g_fAcceleration to
    /// the speed.
    /// </summary>
    public virtual void CancelBoost()
    {
        Player01.g_fMaxSpeed = this.fOnTrackSpeed;
        Player01.g_fSpeed = Player01.g_fSpeed + Player01.g_fAcceleration;
        Player01.g_bBoostEnabled = false;
    }

    /// <summary>
    /// Stops driving input and the engine. In the GP, SR and time-trial modes it waits 5 seconds,
    /// shows the loading banner and loads the post-race scene. Other modes only stop the car.
    /// </summary>
    public virtual IEnumerator CarDestroyed()
    {
        Player01.g_bPlayer01Active = false;
        this.bEngineSoundPlaying = false;
        this.audio.Stop();
        if (GameSetup.g_eGameMode == GameMode.SinglePlayerGP || GameSetup.g_eGameMode == GameMode.SinglePlayerSR || GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
        {
            yield return new WaitForSeconds(5f);
            this.LoadingBanner.active = true;
            Application.LoadLevel("Post-Race Screen");
        }
    }

    /// <summary>
    /// The leading space is part of the displayed boost count.
    /// </summary>
    public virtual void UpdateBoostGuage()
    {
        this.Player01BoostGuage.text = " " + Player01.iBoostShots;
        this.Player01BoostGuageShadow.text = " " + Player01.iBoostShots;
    }

    /// <summary>
    /// Called once per second, so each toggle makes the warning blink one second on and one second
    /// off. The destroyed texture replaces the damage warning once the car is destroyed. Once the
    /// first racer in PosScript.Racers has finished, the warning is hidden.
    /// </summary>
    public virtual void FlashText()
    {
        if (this.bCarIsDamaged && !this.bCarDestroyed && !Player01.PosScript.Racers[0].Finished)
        {
            this.DamageCritical.texture = this.DamageCriticalTexture;
            if (this.DamageCritical.active)
            {
                this.DamageCritical.active = false;
            }
            else
            {
                this.DamageCritical.active = true;
            }
        }
        else if (this.bCarDestroyed && !Player01.PosScript.Racers[0].Finished)
        {
            this.DamageCritical.texture = this.CarDestroyedTexture;
            if (this.DamageCritical.active)
            {
                this.DamageCritical.active = false;
            }
            else
            {
                this.DamageCritical.active = true;
            }
        }
        else
        {
            this.DamageCritical.active = false;
        }
    }

    /// <summary>
    /// Shows eight frames, each held for 0.05 seconds, for about 0.4 seconds in total. When the car
    /// is not turning left, the first step only waits and keeps the current texture. The flag stops
    /// OnCollisionEnter from starting a second run.
    /// </summary>
    public virtual IEnumerator AnimateCrash()
    {
        Player01.g_bCarIsCrashing = true;
        if (Player01.g_bPlayerOneIsTurningLeft)
        {
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle01;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle02;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle03;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle04;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle05;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle06;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle07;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle08;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
        }
        else
        {
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle02;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle03;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle04;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle05;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle06;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle07;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
            this.CrashViewThis.renderer.material.mainTexture = this.CrashAngle08;
            yield return new WaitForSeconds(this.fCrashAnimationSpeed);
        }
        Player01.g_bCarIsCrashing = false;
    }
}
/// <summary>
/// Serializable per-racer record. Within this file, only Finished is read, from the first entry of
/// PosScript.Racers.
/// </summary>
[Serializable]
public class Racer
{
    public int CheckpointsReached;
    public int NextCheckpoint;
    public int Laps;
    public float DistanceToNext;
    public int Points;
    public GameObject Character;
    public bool Finished;
    public int FinishedPoints;
    public bool bWrecked;
}

/// <summary>
/// Serializable record of a racer's finishing place, name, points and whether it finished or was
/// wrecked.
/// </summary>
[Serializable]
public class FinishedPositions
{
    public int fposition;
    public string fname;
    public int OverallPoints;
    public int OverallPosition;
    public bool bWrecked;
    public bool bFinished;
}
