/*
 * Opens and closes the phone. Each call shows or hides the direct children of _peReference,
 * optionally switches its Segoe UI font, and sets TextMeshPro's default font to its TMPText font.
 * It then plays a main animation: "Exit_1" to open, "Exit_2" to close. IsAnimating blocks both
 * calls until that animation's coroutine ends, and IsPhoneOpen changes when the animation starts,
 * not when it ends.
 */
using System.Collections;
using Unity.VisualScripting;
using UnityEngine;

public partial class PAnimationManager : MonoBehaviour
{
    [SerializeField]
    PElementsReference _peReference;
    [SerializeField]
    bool _segoeIn;
    [SerializeField]
    bool _segoeOut;
    public bool IsPhoneOpen { get; private set; } = false;
    public bool IsAnimating { get; private set; } = false;
    public void ClosePhone()
    {
        // A call made while the phone is already in the wanted state, or mid-animation, is
        // dropped, not queued.
        if (IsPhoneOpen == false) return;
        if (IsAnimating) return;
        IsAnimating = true;

        if (_peReference != null)
        {
            // Only direct children of _peReference are deactivated, the same objects OpenPhone
            // reactivates. Deeper descendants keep their own active flags.
            foreach (Transform child in _peReference.transform)
            {
                child.gameObject.SetActive(false);
            }

            if (_segoeOut)
                _peReference.SegoeUIFont.Switch();
            // Set whether or not the font was switched, so text created after this uses TMPText's
            // current font.
            TMPro.TMP_Settings.defaultFontAsset = _peReference.TMPText.font;
        }

        IsPhoneOpen = false;
        StartCoroutine(ClosePhoneCoroutine());
    }
    IEnumerator ClosePhoneCoroutine()
    {
        yield return AnimationManager.MainAnimManager.GetAnimation("Exit_2").StartAnim();
        IsAnimating = false;
    }
    public void OpenPhone()
    {
        if (IsPhoneOpen) return;
        if (IsAnimating) return;
        IsAnimating = true;

        if (_peReference != null)
        {
            for (int i = 0; i < _peReference.gameObject.transform.childCount; i++)
            {
                Transform child = _peReference.gameObject.transform.GetChild(i);
                child.gameObject.SetActive(true);
            }

            if (_segoeIn)
                _peReference.SegoeUIFont.Switch();
            TMPro.TMP_Settings.defaultFontAsset = _peReference.TMPText.font;
        }

        IsPhoneOpen = true;
        StartCoroutine(OpenPhoneCoroutine());
    }
    IEnumerator OpenPhoneCoroutine()
    {
        yield return AnimationManager.MainAnimManager.GetAnimation("Exit_1").StartAnim();
        IsAnimating = false;
    }
}
