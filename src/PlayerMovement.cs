using UnityEngine;

/// <summary>
/// The left joystick moves the player and the right joystick turns it. Both go through the
/// Rigidbody, so collisions still apply.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
	public float speed = 6f;
    private GameManager gameManager;
	public Joystick movementJoystick;
    public Joystick shootingJoystick;
	
    private Vector3 movement;
    private Animator anim;
    private Rigidbody playerRigidbody;


    private void Start()
    {
        // Keeps a manager that is already set and only searches the scene when none is.
        if (gameManager == null)
        {
            gameManager = FindObjectOfType<GameManager>();
        }

        anim = GetComponent<Animator>();
        playerRigidbody = GetComponent<Rigidbody>();

    }

    /// <summary>
    /// Runs in FixedUpdate because it drives the Rigidbody through MovePosition and MoveRotation.
    /// </summary>
    void FixedUpdate ()
	{
        float h;
        float v;

        // Store the value of both axis.
        h = movementJoystick.Horizontal;
        v = movementJoystick.Vertical;

        // Move the player around the scene.
        Move (h, v);

		// Turn the player to face the shooting joystick direction.
		Turning ();
		
		// Animate the player.
		Animating (h, v);
		
	}


	/// <summary>
	/// Normalising gives every non-zero tilt the same length, so a slight push moves as fast as a
	/// full one. Example: at speed 6, one step covers 6 × deltaTime units.
	/// </summary>
	void Move (float h, float v)
	{
		// Set the movement vector based on the axis input.
		movement.Set (h, 0f, v);
		
		// Normalise the movement vector and make it proportional to the speed per second.
		movement = movement.normalized * speed  * Time.deltaTime;
		
		// Move the player to it's current position plus the movement.
		playerRigidbody.MovePosition (transform.position + movement);
	}

	

	void Turning ()
	{
        Vector3 aimDirection = new Vector3(shootingJoystick.Horizontal, 0, shootingJoystick.Vertical);

        // A released stick gives a zero vector, so nothing is rotated and the player keeps its
        // last facing.
        if (aimDirection != Vector3.zero)
        {
            Vector3 playerToMouse = (transform.position + aimDirection) - transform.position;

            // Keep the direction strictly horizontal.
            playerToMouse.y = 0f;

            // Create a rotation based on this new vector assuming that up is the global y axis.
            Quaternion newRotation = Quaternion.LookRotation(playerToMouse);

            // Set the player's rotation to this new rotation.
            playerRigidbody.MoveRotation(newRotation);
        }
        
        
    }

	void Animating (float h, float v)
    {
        // Create a boolean that is true if either of the input axis is non-zero.
        bool walking = h != 0f || v != 0f;

        // Tell the animator whether or not the player is walking.
        anim.SetBool ("IsWalking", walking);
    }
}
