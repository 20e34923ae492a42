/*
 * Forwards time-scale and end-of-effect calls to GameControl.instance. Its methods are private, so
 * they can only be invoked by name, such as from animation events.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour {

    void SetTimeScale(float Scale)
    {
        GameControl.instance.SetTimeScale(Scale, false);

    }

    void EndFeverTime()
    {
        GameControl.instance.EndFeverTime();
    }
    
    void EndItemBomb()
    {
        GameControl.instance.EndItemBomb();
    }
  
    


}
