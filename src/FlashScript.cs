/*
 * Gives a Light a short flash. Awake records its configured range as the peak and starts it dark,
 * and flash() tweens the range up to the peak, then tweens it back to zero.
 */
using UnityEngine;

public class FlashScript : MonoBehaviour
{
    public float burstTime = 0.1f;
    public float offTime = 0.1f;

    private Light lightSource;
    private float maxLightRadius;
    private float currentTime;
    
    public void flash()
    {
        // Cancelling first lets a new flash start from the current range rather than overlap an
        // older tween.
        LeanTween.cancel(gameObject);

        // With the defaults: a 0.1 s rise, a 0.1 s wait, then a 0.5 s fall.
        LeanTween.value(gameObject, x => { lightSource.range = x; }, lightSource.range, maxLightRadius, burstTime)
                 .setEase(LeanTweenType.easeOutQuart)   
                 .setOnComplete(() => {
                                         /*
                                          * Natural Light
                                          */
                                         LeanTween.value(gameObject, x => { lightSource.range = x; }, lightSource.range, 0, burstTime*5.0f)
                                         .setDelay(offTime)
                                         .setEase(LeanTweenType.easeInQuart);
                                  });
    }
    
	// Use this for initialization
	void Awake () {
        lightSource = gameObject.GetComponent<Light>();
        maxLightRadius = lightSource.range;
        lightSource.range = 0;
	}
}
