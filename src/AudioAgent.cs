/*
 * Provides parameterless public methods, usable as button click targets, that each play one fixed
 * sound effect through the AudioManager singleton with argument 1.
 */
using UnityEngine;
using evravo.com.Framework.Patterns;


public class AudioAgent : MonoBehaviour {




    public void Play_SFX_Button001()
    {
        Singleton<AudioManager>.Instance.PlaySFX("08755_SFX_Button", 1f);
    }

    public void Play_SFX_Button002()
    {
        Singleton<AudioManager>.Instance.PlaySFX("08780_SFX_Button", 1f);
    }

    public void Play_SFX_Button004()
    {
        Singleton<AudioManager>.Instance.PlaySFX("08783_SFX_Button", 1f);
    }
}
