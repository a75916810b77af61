/*
 * Shakes the object's local position randomly around where it sat on enable while shakeDuration
 * counts down, holding RccPro.Vibrate true during the shake.
 */
using UnityEngine;

public class Camera_Vibrate : MonoBehaviour
{
    public RCC_ProtectCameraFromWallClip RccPro;
    Vector3 originalPos;
    public float shakeDuration = 1f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    void Awake() { }

    void OnEnable()
    {
        originalPos = transform.localPosition;
    }
    void Update()
    {

        if (shakeDuration > 0)
        {
            if (RccPro.Vibrate == false)
            {
                RccPro.Vibrate = true;
            }
            transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // With decreaseFactor 1, a duration of 1 lasts about one second; the frame after it
            // ends restores the position.
            shakeDuration -= Time.deltaTime * decreaseFactor;

        }

        else if (RccPro.Vibrate == true)
        {
            RccPro.Vibrate = false;
            shakeDuration = 0f;

            transform.localPosition = originalPos;
        }


    }
}
