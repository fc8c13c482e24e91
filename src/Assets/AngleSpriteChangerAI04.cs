/*
 * Chooses one of eight texture pairs for the attached renderer from the yaw of View02 relative to
 * View01, and swaps between the two frames of that pair at a rate set by AICar04.g_fSpeed. Each
 * frame, Update turns the yaw difference into a 45-degree sector index in iAngle and the speed
 * into a delay in fWheelSpeed, then starts Animate if no run is active. Animate waits that delay
 * once, writes one texture to renderer.material.mainTexture and clears bAnimating so the next
 * Update can start another run.
 */
using System.Collections;

[System.Serializable]
public class AngleSpriteChangerAI04 : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Its world yaw (eulerAngles.y) is compared with View01's every frame, with no null check, so
    /// both transforms must be assigned.
    /// </summary>
    public UnityEngine.Transform View02;
    public UnityEngine.Transform View01;
    /// <summary>
    /// Each direction has a base texture and a second frame ending in 2; Animate alternates them
    /// while the delay is positive and otherwise shows the base texture.
    /// </summary>
    public UnityEngine.Texture Angle00Back;
    public UnityEngine.Texture Angle00Back2;
    public UnityEngine.Texture Angle01BackRight;
    public UnityEngine.Texture Angle01BackRight2;
    public UnityEngine.Texture Angle02Right;
    public UnityEngine.Texture Angle02Right2;
    public UnityEngine.Texture Angle03FrontRight;
    public UnityEngine.Texture Angle03FrontRight2;
    public UnityEngine.Texture Angle04Front;
    public UnityEngine.Texture Angle04Front2;
    public UnityEngine.Texture Angle05FrontLeft;
    public UnityEngine.Texture Angle05FrontLeft2;
    public UnityEngine.Texture Angle06Left;
    public UnityEngine.Texture Angle06Left2;
    public UnityEngine.Texture Angle07BackLeft;
    public UnityEngine.Texture Angle07BackLeft2;

    /// <summary>
    /// Sector edges in degrees, halfway between multiples of 45, so each sector spans 45 degrees
    /// and sector 0 is centered on a zero yaw difference.
    /// </summary>
    private float fZone01;
    private float fZone02;
    private float fZone03;
    private float fZone04;
    private float fZone05;
    private float fZone06;
    private float fZone07;
    private float fZone08;
    private int iAngle;
    /// <summary>
    /// True while an Animate run is active, so Update does not start overlapping coroutines on
    /// every frame.
    /// </summary>
    private bool bAnimating;

    private float fWheelSpeed;
    private float fSlowWheelSpeed;
    private float fMediumWheelSpeed;
    private float fFastWheelSpeed;

    /// <summary>
    /// Limits for AICar04.g_fSpeed: below fLowSpeed uses the slow delay, fLowSpeed up to
    /// fMediumSpeed the medium one, and fMediumSpeed or more the fast one.
    /// </summary>
    private float fLowSpeed;
    private float fMediumSpeed;

    public AngleSpriteChangerAI04() {
        fZone01 = 22.5f;
        fZone02 = 67.5f;
        fZone03 = 112.5f;
        fZone04 = 157.5f;
        fZone05 = 202.5f;
        fZone06 = 247.5f;
        fZone07 = 292.5f;
        fZone08 = 337.5f;

        fWheelSpeed = 0.2f;
        fSlowWheelSpeed = 0.2f;
        fMediumWheelSpeed = 0.1f;
        fFastWheelSpeed = 0.02f;
        fLowSpeed = 10;
        fMediumSpeed = 25;
    }
    public virtual void Update() {
        // All tests are strict. The first group covers differences from -22.5 past +337.5 and the
        // second covers negative ones, so wraparound near 0/360 lands in the same sector. Example:
        // View01 at 350 and View02 at 20 differ by -330, between -337.5 and -292.5, giving 7, as
        // +30 would.
        if (!(View02.eulerAngles.y <= View01.eulerAngles.y - fZone01) && !(View02.eulerAngles.y >= View01.eulerAngles.y + fZone01)) {
            iAngle = 0;
        }
        else if (!(View02.eulerAngles.y <= View01.eulerAngles.y + fZone01) && !(View02.eulerAngles.y >= View01.eulerAngles.y + fZone02)) {
            iAngle = 7;
        }
        else if (!(View02.eulerAngles.y <= View01.eulerAngles.y + fZone02) && !(View02.eulerAngles.y >= View01.eulerAngles.y + fZone03)) {
            iAngle = 6;
        }
        else if (!(View02.eulerAngles.y <= View01.eulerAngles.y + fZone03) && !(View02.eulerAngles.y >= View01.eulerAngles.y + fZone04)) {
            iAngle = 5;
        }
        else if (!(View02.eulerAngles.y <= View01.eulerAngles.y + fZone04) && !(View02.eulerAngles.y >= View01.eulerAngles.y + fZone05)) {
            iAngle = 4;
        }
        else if (!(View02.eulerAngles.y <= View01.eulerAngles.y + fZone05) && !(View02.eulerAngles.y >= View01.eulerAngles.y + fZone06)) {
            iAngle = 3;
        }
        else if (!(View02.eulerAngles.y <= View01.eulerAngles.y + fZone06) && !(View02.eulerAngles.y >= View01.eulerAngles.y + fZone07)) {
            iAngle = 2;
        }
        else if (!(View02.eulerAngles.y <= View01.eulerAngles.y + fZone07) && !(View02.eulerAngles.y >= View01.eulerAngles.y + fZone08)) {
            iAngle = 1;
        }
        else if (!(View02.eulerAngles.y <= View01.eulerAngles.y + fZone08)) {
            iAngle = 0;
        }
        else if (!(View02.eulerAngles.y >= View01.eulerAngles.y - fZone01) && !(View02.eulerAngles.y <= View01.eulerAngles.y - fZone02)) {
            iAngle = 1;
        }
        else if (!(View02.eulerAngles.y >= View01.eulerAngles.y - fZone02) && !(View02.eulerAngles.y <= View01.eulerAngles.y - fZone03)) {
            iAngle = 2;
        }
        else if (!(View02.eulerAngles.y >= View01.eulerAngles.y - fZone03) && !(View02.eulerAngles.y <= View01.eulerAngles.y - fZone04)) {
            iAngle = 3;
        }
        else if (!(View02.eulerAngles.y >= View01.eulerAngles.y - fZone04) && !(View02.eulerAngles.y <= View01.eulerAngles.y - fZone05)) {
            iAngle = 4;
        }
        else if (!(View02.eulerAngles.y >= View01.eulerAngles.y - fZone05) && !(View02.eulerAngles.y <= View01.eulerAngles.y - fZone06)) {
            iAngle = 5;
        }
        else if (!(View02.eulerAngles.y >= View01.eulerAngles.y - fZone06) && !(View02.eulerAngles.y <= View01.eulerAngles.y - fZone07)) {
            iAngle = 6;
        }
        else if (!(View02.eulerAngles.y >= View01.eulerAngles.y - fZone07) && !(View02.eulerAngles.y <= View01.eulerAngles.y - fZone08)) {
            iAngle = 7;
        }
        else if (!(View02.eulerAngles.y >= View01.eulerAngles.y - fZone08)) {
            // Below -337.5 the difference is within 22.5 of a full turn and maps to 0. A
            // difference exactly on an edge, such as +22.5, fails every strict test, so iAngle
            // keeps the previous frame's value.
            iAngle = 0;
        }

        // Above 0 and below 10 gives 0.2 s, 10 up to 25 gives 0.1 s, and 25 or more gives 0.02 s.
        // Example: a speed of 18 sets 0.1.
        if (!(AICar04.g_fSpeed <= 0) && !(AICar04.g_fSpeed >= fLowSpeed)) {
            fWheelSpeed = fSlowWheelSpeed;
        }
        else if (!(AICar04.g_fSpeed < fLowSpeed) && !(AICar04.g_fSpeed >= fMediumSpeed)) {
            fWheelSpeed = fMediumWheelSpeed;
        }
        else if (!(AICar04.g_fSpeed < fMediumSpeed)) {
            fWheelSpeed = fFastWheelSpeed;
        }
        else {
            // Reached for zero or negative speeds; a zero delay leaves Animate showing the base
            // texture.
            fWheelSpeed = 0;
        }
        // The flag is set before StartCoroutine and cleared at the end of Animate, so the next run
        // starts on the first Update after the current one ends.
        if (!bAnimating)
        {
            bAnimating = true;
            StartCoroutine(Animate());
        }
    }
    /// <summary>
    /// If the base texture is showing and the delay is positive, the run waits and switches to the
    /// second frame. Otherwise it waits and sets the base texture, so a sector change or a stop
    /// always shows a base frame first. Example: at 0.1 with Angle02Right showing, the run shows
    /// Angle02Right2 and the next run restores Angle02Right.
    /// </summary>
    public virtual System.Collections.IEnumerator Animate() {
        if (iAngle == 0) {
            if (renderer.material.mainTexture == Angle00Back && !(fWheelSpeed <= 0)) {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle00Back2;
            }
            else {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle00Back;
            }
        }
        // These are separate ifs checked after each wait, so if Update raised iAngle during the
        // wait, the same run also enters the later block and waits again.
        if (iAngle == 1) {
            if (renderer.material.mainTexture == Angle01BackRight && !(fWheelSpeed <= 0)) {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle01BackRight2;
            }
            else {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle01BackRight;
            }
        }
        if (iAngle == 2) {
            if (renderer.material.mainTexture == Angle02Right && !(fWheelSpeed <= 0)) {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle02Right2;
            }
            else {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle02Right;
            }
        }
        if (iAngle == 3) {
            if (renderer.material.mainTexture == Angle03FrontRight && !(fWheelSpeed <= 0)) {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle03FrontRight2;
            }
            else {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle03FrontRight;
            }
        }
        if (iAngle == 4) {
            if (renderer.material.mainTexture == Angle04Front && !(fWheelSpeed <= 0)) {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle04Front2;
            }
            else {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle04Front;
            }
        }
        if (iAngle == 5) {
            if (renderer.material.mainTexture == Angle05FrontLeft && !(fWheelSpeed <= 0)) {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle05FrontLeft2;
            }
            else {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle05FrontLeft;
            }
        }
        if (iAngle == 6) {
            if (renderer.material.mainTexture == Angle06Left && !(fWheelSpeed <= 0)) {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle06Left2;
            }
            else {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle06Left;
            }
        }
        if (iAngle == 7) {
            if (renderer.material.mainTexture == Angle07BackLeft && !(fWheelSpeed <= 0)) {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle07BackLeft2;
            }
            else {
                yield return new UnityEngine.WaitForSeconds(fWheelSpeed);
                renderer.material.mainTexture = Angle07BackLeft;
            }
        }
        bAnimating = false;
    }
    public virtual void Main() {
    }
}
