/*
 * Moves a tutorial hint object back and forth from its starting position along the axis chosen by
 * the public flags. It goes 30 units out and back at 50 units per second. It uses unscaled time,
 * so it keeps moving while the game is paused with a time scale of 0.
 */
using UnityEngine;

public class tutMoveScript : MonoBehaviour
{
    public bool movingLeft, movingRight, movingUp, movingDown;
    Vector3 originalPos;
    /// <summary>
    /// Shared by all four directions: false while heading outward, true while returning to the
    /// start.
    /// </summary>
    bool reach;

    // Use this for initialization
    void Start ()
    {
        originalPos = transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {
        //move the object depending on the direction given, left and right last for x dist provided in condition
        if (movingLeft)
        {
            if (!reach)
            {
                // A 30-unit leg takes 0.6 s each way, so a full cycle takes about 1.2 s. The last
                // step can pass the limit by one frame's distance before the object turns back.
                transform.position -= new Vector3(50 * Time.unscaledDeltaTime, 0, 0);
                if (transform.position.x <= originalPos.x - 30)
                {
                    reach = true;
                }
            }
            else
            {
                transform.position += new Vector3(50 * Time.unscaledDeltaTime, 0, 0);
                if (transform.position.x >= originalPos.x)
                {
                    reach = false;
                }
            }
        }
        if(movingRight)
        {
            if (!reach)
            {
                transform.position += new Vector3(50 * Time.unscaledDeltaTime, 0, 0);
                if (transform.position.x >= originalPos.x + 30)
                {
                    reach = true;
                }
            }
            else
            {
                transform.position -= new Vector3(50 * Time.unscaledDeltaTime, 0, 0);
                if (transform.position.x <= originalPos.x)
                {
                    reach = false;
                }
            }
        }

        // The vertical cases mirror the horizontal ones on the y axis; movingDown goes below the
        // start first, and movingUp goes above it.
        if (movingDown)
        {
            if (!reach)
            {
                transform.position -= new Vector3(0,50 * Time.unscaledDeltaTime, 0);
                if (transform.position.y <= originalPos.y - 30)
                {
                    reach = true;
                }
            }
            else
            {
                transform.position += new Vector3(0,50 * Time.unscaledDeltaTime, 0);
                if (transform.position.y >= originalPos.y)
                {
                    reach = false;
                }
            }
        }
        if (movingUp)
        {
            if (!reach)
            {
                transform.position += new Vector3(0, 50 * Time.unscaledDeltaTime, 0);
                if (transform.position.y >= originalPos.y + 30)
                {
                    reach = true;
                }
            }
            else
            {
                transform.position -= new Vector3(0, 50 * Time.unscaledDeltaTime, 0);
                if (transform.position.y <= originalPos.y)
                {
                    reach = false;
                }
            }
        }
    }
}
