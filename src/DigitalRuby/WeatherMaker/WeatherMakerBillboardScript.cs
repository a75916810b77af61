/*
 * Turns this object every frame so that it faces the same way as a chosen camera. Start picks the
 * camera once and aligns the object, and Update aligns it again each frame.
 */
using UnityEngine;

namespace DigitalRuby.WeatherMaker
{
    /// <summary>
    /// A simple script to make an object always face the camera
    /// </summary>
    public class WeatherMakerBillboardScript : MonoBehaviour
    {
        [Tooltip("Camera to look at")]
        public Camera Camera;

        private void DoBillboard()
        {
            // The target is this object's own position plus the camera's forward vector, so the
            // object copies the camera's facing rather than pointing at the camera's position.
            // Passing the camera's up vector copies its roll too.
            transform.LookAt(transform.position + Camera.transform.rotation * Vector3.forward,
                Camera.transform.rotation * Vector3.up);
        }

        private void Start()
        {
            // A camera set in the inspector is kept. Otherwise Camera.main is used, and
            // Camera.current only when there is no main camera.
            Camera = (Camera == null ? (Camera.main == null ? Camera.current : Camera.main) : Camera);
            DoBillboard();
        }

        private void Update()
        {
            DoBillboard();
        }
    }
}
