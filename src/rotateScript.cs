using UnityEngine;

public class rotateScript : MonoBehaviour
{

	
	/// <summary>
	/// Runs once: lifts the pickup one unit and stands it upright in world space. Hearts and coins
	/// need different turns.
	/// </summary>
	void Start ()
    {
        // Adjust the rotation of whatever heart and coin is to stand straight
	    if(gameObject.tag.Equals("Heart"))
        {
            transform.position += new Vector3(0, 1, 0);
            transform.Rotate(-90, 90, 0, Space.World);
        }
        if(gameObject.tag.Equals("Coin"))
        {
            transform.position += new Vector3(0, 1, 0);
            transform.Rotate(0, 90, 0, Space.World);
        }
	}
	
	
	/// <summary>
	/// In FixedUpdate, deltaTime is the fixed step, so both spin at 45 degrees per second.
	/// </summary>
	void FixedUpdate ()
    {
        // Rotate the Coin/Heart to show its a pick up item for the player
        if(gameObject.tag.Equals("Heart"))
        {
            Vector3 rotation = new Vector3(0, 0, 45 * Time.deltaTime);
            transform.Rotate(rotation);

        }
        if (gameObject.tag.Equals("Coin"))
        {
            Vector3 rotation = new Vector3(0, 45 * Time.deltaTime , 0);
            transform.Rotate(rotation);

        }
    }
}
