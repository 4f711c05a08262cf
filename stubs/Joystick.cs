// Stand-in for the on-screen joystick: the host holds it at a point (kept within the unit circle)
// and lets go; while the component is disabled it takes no input.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    Vector3 input;

    public float Horizontal { get { return input.x; } }
    public float Vertical { get { return input.y; } }

    public void Hold(float x, float y)
    {
        if (!enabled) return;
        input = new Vector3(x, y, 0);
        if (input.magnitude > 1) input = input.normalized;
    }

    public void Release() { input = Vector3.zero; }
}
