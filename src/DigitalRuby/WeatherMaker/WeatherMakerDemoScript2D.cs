/*
 * Pans the main camera sideways while the left or right arrow key is held, at a speed tied to how
 * much of the world is visible.
 */
using UnityEngine;

namespace DigitalRuby.WeatherMaker
{
    public class WeatherMakerDemoScript2D : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Viewport (0,0) and (1,1) are mapped to world space, so width is the visible world
            // width at the camera.
            Vector3 bottomLeft = Camera.main.ViewportToWorldPoint(Vector3.zero);
            Vector3 topRight = Camera.main.ViewportToWorldPoint(Vector3.one);
            float width = topRight.x - bottomLeft.x;
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                // Speed is a tenth of the visible width per second. For example, a width of 20
                // moves 2 units a second. Left wins if both keys are held.
                Camera.main.transform.Translate(Time.deltaTime * -(width * 0.1f), 0.0f, 0.0f);
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                Camera.main.transform.Translate(Time.deltaTime * (width * 0.1f), 0.0f, 0.0f);
            }
        }
    }
}
