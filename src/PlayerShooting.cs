using UnityEngine;

public class PlayerShooting : MonoBehaviour {

    public GameManager gameManager;
    public WeaponsManager weaponsManager;
    public int damagePerShot = 20;

    public float timeBetweenBullets = 0.15f;        // The time between each shot.

    public float range = 100f;

    /// <summary>
    /// Seconds since the last shot; Shoot sets it back to zero.
    /// </summary>
    float timer;                                    // A timer to determine when to fire.
    Ray shootRay;                                   // A ray from the gun end forwards.
    RaycastHit shootHit;                            // A raycast hit to get information about what was hit.
    int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
    ParticleSystem gunParticles;                    // Reference to the particle system.
    LineRenderer gunLine;                           // Reference to the line renderer.
    AudioSource gunAudio;                           // Reference to the audio source.
    Light gunLight;                                 // Reference to the light component.
    public Light faceLight;                                 // Reference to the light component.
    /// <summary>
    /// Effects are switched off once timer passes timeBetweenBullets × this / 4. Example: 0.15 ×
    /// 0.2 / 4 = 0.0075 s, so they last about one frame.
    /// </summary>
    float effectsDisplayTime = 0.2f;                // The proportion of the timeBetweenBullets that the effects will display for.
    
    public Joystick shootingJoystick;
    public GameObject Bullet;


    void Start ()
    {
        

        // Create a layer mask for the Shootable layer.
        shootableMask = LayerMask.GetMask("Shootable");

        // Set up the references.
        gunParticles = GetComponent<ParticleSystem>();
        gunLine = GetComponent<LineRenderer>();
        gunAudio = GetComponent<AudioSource>();
        gunLight = GetComponent<Light>();
    }


    void Update ()
    {
        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;

        // If the shooting joystick is being pushed and it's time to fire...
        if ((shootingJoystick.Horizontal != 0 || shootingJoystick.Vertical != 0) && timer >= timeBetweenBullets)
        {
            // Time.deltaTime is zero while timeScale is 0, so the timer stops too. This check also
            // keeps a shot that is already due from firing while a shop has time frozen.
            if (Time.timeScale != 0)
                Shoot();
        }

        // If the timer has exceeded the proportion of timeBetweenBullets that the effects should be displayed for...
        if (timer >= timeBetweenBullets * effectsDisplayTime/4)
        {
            // ... disable the effects.
            DisableEffects();

        }
    }


    public void DisableEffects ()
    {
        // Disable the line renderer and the light.
        gunLine.enabled = false;
        // faceLight is set from outside and must be assigned, because this runs every frame once
        // the timer passes the effects time.
        faceLight.enabled = false;
        gunLight.enabled = false;
    }


    void Shoot ()
    {
        // Reset the timer.
        timer = 0f;

        // Play the gun shot audio.
        gunAudio.Play ();

        // Enable the light.
        gunLight.enabled = true;
        faceLight.enabled = true;

        // Stop the particles from playing if they were, then start the particles.
        gunParticles.Stop ();
        // Stopping first restarts the burst from the beginning even if the last one is still
        // playing.
        gunParticles.Play ();

        // Enable the line renderer and set it's first position to be the end of the gun.
        gunLine.enabled = true;
        // The second point is set in both branches below, so the line never keeps an old end
        // point.
        gunLine.SetPosition (0, transform.position);

        // Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;

        // Perform the raycast against gameobjects on the shootable layer and if it hits something...
        if(Physics.Raycast (shootRay, out shootHit, range, shootableMask))
        {
            // Try and find an EnemyHealth script on the gameobject hit.
            EnemyHealth enemyHealth = shootHit.collider.GetComponent <EnemyHealth> ();

            // If the EnemyHealth component exist...
            if(enemyHealth != null)
            {
                // ... the enemy should take damage.
                enemyHealth.TakeDamage (damagePerShot, shootHit.point);
            }

            // Set the second position of the line renderer to the point the raycast hit.
            gunLine.SetPosition (1, shootHit.point);
        }
        // If the raycast didn't hit anything on the shootable layer...
        else
        {
            // ... set the second position of the line renderer to the fullest extent of the gun's range.
            gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
        }
    }
}
