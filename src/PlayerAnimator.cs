/*
 * PlayerAnimator only stores the current PlayerAnimation value. PlayerAnimatorLT also plays a
 * LeanTweenVisual clip, taking the clip name from the animations array by the enum's integer
 * value.
 */
using UnityEngine;
using LTVisual;

public class PlayerAnimator : MonoBehaviour
{
    public PlayerAnimation playerAnimation;
    /// <summary>
    /// Indexed by (int)PlayerAnimation, so an enum value of 2 plays "Run", and the order here must
    /// match the enum.
    /// </summary>
    public string[] animations = new string[] { "Idle", "Walk", "Run", "TurnLeft", "TurnRight", "TurnLeftBack", "TurnRightBack", "Crash", "CrashAlt", "Total" };

    public void PlayAnimation(PlayerAnimation p)
    {
        PlayAnimation(p, false);
    }

    /// <summary>
    /// When dontplaysame is false the state is always set. When it is true, a request for the
    /// current state does nothing.
    /// </summary>
    public virtual void PlayAnimation(PlayerAnimation p, bool dontplaysame)
    {
        if (!dontplaysame)
        {
            playerAnimation = p;

            return;
        }
        if (playerAnimation != p)
        {
            playerAnimation = p;

            return;
        }
    }

}

public class PlayerAnimatorLT : PlayerAnimator
{

    LeanTweenVisual visualTween;

    void Awake()
    {
        // Awake must find a LeanTweenVisual on the same GameObject, because PlayAnimation uses it.
        visualTween = GetComponent<LeanTweenVisual>();
    }

    public override void PlayAnimation(PlayerAnimation p, bool dontplaysame)
    {
        if (!dontplaysame)
        {
            playerAnimation = p;
            visualTween.Play(animations[(int)p]);

            return;
        }
        if (playerAnimation != p)
        {
            playerAnimation = p;
            visualTween.Play(animations[(int)p]);

            return;
        }
    }
}
