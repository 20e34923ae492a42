/*
 * Emits a legacy particle burst wherever the player presses. Each touch that begins this frame and
 * each left mouse press is converted from screen to world space through the main camera. OnClick
 * then moves the emitter there and emits.
 */
using UnityEngine;

public class ClickEffect : MonoBehaviour {
    public ClickEffect instance;
    public ParticleEmitter emitter;
    public ParticleAnimator animator;
    public ParticleRenderer renderer;
     
     public void Awake()
     {
         if (instance == null)
         {
             instance = this;
             // Puts the renderer on the Particles sorting layer so the burst draws in that layer's
             // order.
             renderer.sortingLayerName = "Particles";
         }
         else if (instance != this)
         {
             Destroy(gameObject);
         }
     }
 
  
     public void Update()
     {
     foreach(Touch touch in Input.touches)
        {
             if (touch.phase == TouchPhase.Began)
             {
                // Z is the distance from the camera used by ScreenToWorldPoint, as for mouse clicks.
                OnClick(Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 1)));
             }
         }
 
         if (Input.GetMouseButtonDown(0))
         {
             Vector3 clickPosition = Input.mousePosition;
             clickPosition.z = 1;
             OnClick(Camera.main.ScreenToWorldPoint(clickPosition) );
         }
     }
  
     public void OnClick (Vector3 iPos)
     {
         emitter.transform.localPosition = iPos;
         emitter.Emit();
     }
}
