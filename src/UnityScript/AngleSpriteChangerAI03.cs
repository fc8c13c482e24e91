/*
 * Draws a flat sprite that shows this object from one of eight directions and flips between two
 * texture frames at a rate set by a speed value. On every frame, Update turns the yaw gap between
 * View02 and View01 into a sector index iAngle from 0 to 7. It also turns AICar03.g_fSpeed into a
 * frame delay, fWheelSpeed. When no Animate coroutine is running, Update starts one; the
 * bAnimating flag is raised in Update and lowered at the end of Animate. Animate waits the delay
 * and then steps the sector's texture pair forward or resets it to the first texture.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AngleSpriteChangerAI03 : MonoBehaviour
{
    /// <summary>
    /// Only the difference between this transform's y Euler angle and View01's matters; neither
    /// angle is used on its own.
    /// </summary>
    public Transform View02;
    public Transform View01;
    /// <summary>
    /// These are eight texture pairs. Sector n uses the pair named Angle0n, and the texture without
    /// the 2 suffix is the default frame.
    /// </summary>
    public Texture Angle00Back;
    public Texture Angle00Back2;
    public Texture Angle01BackRight;
    public Texture Angle01BackRight2;
    public Texture Angle02Right;
    public Texture Angle02Right2;
    public Texture Angle03FrontRight;
    public Texture Angle03FrontRight2;
    public Texture Angle04Front;
    public Texture Angle04Front2;
    public Texture Angle05FrontLeft;
    public Texture Angle05FrontLeft2;
    public Texture Angle06Left;
    public Texture Angle06Left2;
    public Texture Angle07BackLeft;
    public Texture Angle07BackLeft2;
    /// <summary>
    /// These boundaries sit at odd multiples of 22.5 degrees. They split the circle into eight
    /// 45-degree sectors centred on multiples of 45.
    /// </summary>
    float fZone01;
    float fZone02;
    float fZone03;
    float fZone04;
    float fZone05;
    float fZone06;
    float fZone07;
    float fZone08;
    /// <summary>
    /// Update sets this sector index and Animate reads it. When none of Update's tests matches, it
    /// keeps its previous value.
    /// </summary>
    int iAngle;
    /// <summary>
    /// This flag stays true from the moment Update starts Animate until Animate's last line, so
    /// only one pass runs at a time.
    /// </summary>
    bool bAnimating;
    /// <summary>
    /// This is the wait in seconds between texture changes. A value of zero makes Animate hold the
    /// first frame.
    /// </summary>
    float fWheelSpeed;
    float fSlowWheelSpeed;
    float fMediumWheelSpeed;
    float fFastWheelSpeed;
    /// <summary>
    /// The delay shrinks as speed grows: 0.2 s, 0.1 s and then 0.02 s. The shortest delay allows at
    /// most 50 swaps a second.
    /// </summary>
    float fLowSpeed;
    float fMediumSpeed;

    /// <summary>
    /// Fills in the fixed tuning values. These private fields are read later by Update and Animate.
    /// </summary>
    public AngleSpriteChangerAI03()
    {
        this.fZone01 = 22.5f;
        this.fZone02 = 67.5f;
        this.fZone03 = 112.5f;
        this.fZone04 = 157.5f;
        this.fZone05 = 202.5f;
        this.fZone06 = 247.5f;
        this.fZone07 = 292.5f;
        this.fZone08 = 337.5f;
        this.fWheelSpeed = 0.2f;
        this.fSlowWheelSpeed = 0.2f;
        this.fMediumWheelSpeed = 0.1f;
        this.fFastWheelSpeed = 0.02f;
        // Speeds below 10 count as slow, speeds from 10 up to but not including 25 as medium, and
        // speeds of 25 or more as fast.
        this.fLowSpeed = 10;
        this.fMediumSpeed = 25;
    }
    /// <summary>
    /// Works out d = View02.y - View01.y and finds its sector. Since eulerAngles.y is in [0, 360),
    /// d runs from -360 to 360. The tests on negative d mirror those on positive d, so d and d +
    /// 360 land in the same sector.
    /// </summary>
    public virtual void Update()
    {
        // Sector 0 covers d strictly between -22.5 and 22.5. With every comparison strict, a d
        // exactly on a boundary leaves iAngle unchanged.
        if ((this.View02.eulerAngles.y > (this.View01.eulerAngles.y - this.fZone01)) && (this.View02.eulerAngles.y < (this.View01.eulerAngles.y + this.fZone01)))
        {
            this.iAngle = 0;
        }
        else
        {
            // For positive d the index falls from 7 down to 1 as d grows. For example, d = 200
            // lies between 157.5 and 202.5, which gives sector 4, the Angle04Front pair.
            if ((this.View02.eulerAngles.y > (this.View01.eulerAngles.y + this.fZone01)) && (this.View02.eulerAngles.y < (this.View01.eulerAngles.y + this.fZone02)))
            {
                this.iAngle = 7;
            }
            else
            {
                if ((this.View02.eulerAngles.y > (this.View01.eulerAngles.y + this.fZone02)) && (this.View02.eulerAngles.y < (this.View01.eulerAngles.y + this.fZone03)))
                {
                    this.iAngle = 6;
                }
                else
                {
                    if ((this.View02.eulerAngles.y > (this.View01.eulerAngles.y + this.fZone03)) && (this.View02.eulerAngles.y < (this.View01.eulerAngles.y + this.fZone04)))
                    {
                        this.iAngle = 5;
                    }
                    else
                    {
                        if ((this.View02.eulerAngles.y > (this.View01.eulerAngles.y + this.fZone04)) && (this.View02.eulerAngles.y < (this.View01.eulerAngles.y + this.fZone05)))
                        {
                            this.iAngle = 4;
                        }
                        else
                        {
                            if ((this.View02.eulerAngles.y > (this.View01.eulerAngles.y + this.fZone05)) && (this.View02.eulerAngles.y < (this.View01.eulerAngles.y + this.fZone06)))
                            {
                                this.iAngle = 3;
                            }
                            else
                            {
                                if ((this.View02.eulerAngles.y > (this.View01.eulerAngles.y + this.fZone06)) && (this.View02.eulerAngles.y < (this.View01.eulerAngles.y + this.fZone07)))
                                {
                                    this.iAngle = 2;
                                }
                                else
                                {
                                    if ((this.View02.eulerAngles.y > (this.View01.eulerAngles.y + this.fZone07)) && (this.View02.eulerAngles.y < (this.View01.eulerAngles.y + this.fZone08)))
                                    {
                                        this.iAngle = 1;
                                    }
                                    else
                                    {
                                        // A d above 337.5 is less than 22.5 degrees short of a
                                        // full turn, so it is treated as sector 0.
                                        if ((this.View02.eulerAngles.y > (this.View01.eulerAngles.y + this.fZone08)))
                                        {
                                            this.iAngle = 0;
                                        }
                                        else
                                        {
                                            // For negative d the index rises from 1 up to 7 as d
                                            // falls. For example, View01 at 300 and View02 at 10
                                            // give d = -290, which lies between -247.5 and -292.5
                                            // and so gives sector 6, the same as d = +70.
                                            if ((this.View02.eulerAngles.y < (this.View01.eulerAngles.y - this.fZone01)) && (this.View02.eulerAngles.y > (this.View01.eulerAngles.y - this.fZone02)))
                                            {
                                                this.iAngle = 1;
                                            }
                                            else
                                            {
                                                if ((this.View02.eulerAngles.y < (this.View01.eulerAngles.y - this.fZone02)) && (this.View02.eulerAngles.y > (this.View01.eulerAngles.y - this.fZone03)))
                                                {
                                                    this.iAngle = 2;
                                                }
                                                else
                                                {
                                                    if ((this.View02.eulerAngles.y < (this.View01.eulerAngles.y - this.fZone03)) && (this.View02.eulerAngles.y > (this.View01.eulerAngles.y - this.fZone04)))
                                                    {
                                                        this.iAngle = 3;
                                                    }
                                                    else
                                                    {
                                                        if ((this.View02.eulerAngles.y < (this.View01.eulerAngles.y - this.fZone04)) && (this.View02.eulerAngles.y > (this.View01.eulerAngles.y - this.fZone05)))
                                                        {
                                                            this.iAngle = 4;
                                                        }
                                                        else
                                                        {
                                                            if ((this.View02.eulerAngles.y < (this.View01.eulerAngles.y - this.fZone05)) && (this.View02.eulerAngles.y > (this.View01.eulerAngles.y - this.fZone06)))
                                                            {
                                                                this.iAngle = 5;
                                                            }
                                                            else
                                                            {
                                                                if ((this.View02.eulerAngles.y < (this.View01.eulerAngles.y - this.fZone06)) && (this.View02.eulerAngles.y > (this.View01.eulerAngles.y - this.fZone07)))
                                                                {
                                                                    this.iAngle = 6;
                                                                }
                                                                else
                                                                {
                                                                    if ((this.View02.eulerAngles.y < (this.View01.eulerAngles.y - this.fZone07)) && (this.View02.eulerAngles.y > (this.View01.eulerAngles.y - this.fZone08)))
                                                                    {
                                                                        this.iAngle = 7;
                                                                    }
                                                                    else
                                                                    {
                                                                        // A d below -337.5 is less than 22.5 degrees short
                                                                        // of minus a full turn, so it is also sector 0.
                                                                        if ((this.View02.eulerAngles.y < (this.View01.eulerAngles.y - this.fZone08)))
                                                                        {
                                                                            this.iAngle = 0;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // AICar03.g_fSpeed is static, so every instance of this component shares the same reading.
        // For example, 8 gives 0.2 s, 20 gives 0.1 s and 30 gives 0.02 s.
        if ((AICar03.g_fSpeed > 0) && (AICar03.g_fSpeed < this.fLowSpeed))
        {
            this.fWheelSpeed = this.fSlowWheelSpeed;
        }
        else
        {
            if ((AICar03.g_fSpeed >= this.fLowSpeed) && (AICar03.g_fSpeed < this.fMediumSpeed))
            {
                this.fWheelSpeed = this.fMediumWheelSpeed;
            }
            else
            {
                // The fast tier includes its bound, so a reading of exactly 25 already gets 0.02
                // s.
                if ((AICar03.g_fSpeed >= this.fMediumSpeed))
                {
                    this.fWheelSpeed = this.fFastWheelSpeed;
                }
                else
                {
                    // A reading that is zero, negative or fails every comparison, such as NaN,
                    // sets a zero delay. With a zero delay the sprite stays on the first frame.
                    this.fWheelSpeed = 0;
                }
            }
        }
        // A new pass starts as soon as the previous one has cleared the flag, so the frame swaps
        // come one delay apart.
        if (!this.bAnimating)
        {
            this.bAnimating = true;
            this.StartCoroutine(this.Animate());
        }
    }
    /// <summary>
    /// Makes one animation step. It finds the block for iAngle, waits fWheelSpeed seconds and sets
    /// the main texture, then lowers bAnimating. It decides which frame comes next from the texture
    /// that was showing before the wait.
    /// </summary>
    public virtual IEnumerator Animate()
    {
        // Each later block checks iAngle again after the earlier block's wait. If the index has
        // risen in the meantime, a second block runs in the same pass.
        if (this.iAngle == 0)
        {
            // The pass moves on to the second frame only when the first frame is showing and the
            // delay is above zero. Otherwise the first frame is set, which also replaces the
            // texture of a different sector.
            if ((this.renderer.material.mainTexture == this.Angle00Back) && (this.fWheelSpeed > 0))
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle00Back2;
            }
            else
            {
                // With a zero delay this branch wins even when the first frame is showing, so the
                // texture stops alternating.
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle00Back;
            }
        }
        // Sectors 1 to 7 follow the same toggle rule with their own texture pairs.
        if (this.iAngle == 1)
        {
            if ((this.renderer.material.mainTexture == this.Angle01BackRight) && (this.fWheelSpeed > 0))
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle01BackRight2;
            }
            else
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle01BackRight;
            }
        }
        if (this.iAngle == 2)
        {
            if ((this.renderer.material.mainTexture == this.Angle02Right) && (this.fWheelSpeed > 0))
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle02Right2;
            }
            else
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle02Right;
            }
        }
        if (this.iAngle == 3)
        {
            if ((this.renderer.material.mainTexture == this.Angle03FrontRight) && (this.fWheelSpeed > 0))
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle03FrontRight2;
            }
            else
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle03FrontRight;
            }
        }
        if (this.iAngle == 4)
        {
            if ((this.renderer.material.mainTexture == this.Angle04Front) && (this.fWheelSpeed > 0))
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle04Front2;
            }
            else
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle04Front;
            }
        }
        if (this.iAngle == 5)
        {
            if ((this.renderer.material.mainTexture == this.Angle05FrontLeft) && (this.fWheelSpeed > 0))
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle05FrontLeft2;
            }
            else
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle05FrontLeft;
            }
        }
        if (this.iAngle == 6)
        {
            if ((this.renderer.material.mainTexture == this.Angle06Left) && (this.fWheelSpeed > 0))
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle06Left2;
            }
            else
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle06Left;
            }
        }
        if (this.iAngle == 7)
        {
            if ((this.renderer.material.mainTexture == this.Angle07BackLeft) && (this.fWheelSpeed > 0))
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle07BackLeft2;
            }
            else
            {
                yield return new WaitForSeconds(this.fWheelSpeed);
                this.renderer.material.mainTexture = this.Angle07BackLeft;
            }
        }
        // The flag is lowered only after every wait in this pass has finished, which keeps the
        // passes from overlapping.
        this.bAnimating = false;
    }
}
