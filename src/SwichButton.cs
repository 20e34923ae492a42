/*
 * Shows a two-state switch: SetOpen sets the Animator's IsOpen flag and swaps the background and
 * knob images to the matching open or closed pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwichButton : MonoBehaviour
{
    public Image bgSprite;
    public Image switchSprite;
    public Sprite OpenBg;
    public Sprite CloseBg;

    public Sprite OpenBtn;
    public Sprite CloseBtn;
    public Animator switchbtnAnimator;

    /// <summary>
    /// The open and closed branches differ only in the flag value and which pair of sprites they
    /// assign.
    /// </summary>
    public void SetOpen(bool isOpen)
    {
        if (isOpen)
        {
            if (switchbtnAnimator == null)
            {
                Debug.Log("null");
            }
            switchbtnAnimator.SetBool("IsOpen", true);
            bgSprite.sprite = OpenBg;
            switchSprite.sprite = OpenBtn;
        }
        else
        {
            switchbtnAnimator.SetBool("IsOpen", false);
            bgSprite.sprite = CloseBg;
            switchSprite.sprite = CloseBtn;
        }
    }
}
