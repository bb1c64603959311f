/*
 * Fires up to four missiles from four mounts on the player, through the missile button via
 * ShootMissile or through the space key. The static counter times holds how many missiles have
 * been fired. In Rocketshooting, its value picks the mount, the prefab and the spawn offset, and
 * each shot hides that mount's rocket model. RealodBullet runs when a missile pickup is hit; it
 * clears the counter and shows all four mounts again.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{
    public GameObject Missileprefab;
    public GameObject Missileprefab2;
    public GameObject Rocket1;
    public GameObject Rocket2;
    public GameObject Rocket3;
    public GameObject Rocket4;
    private float _fBulletSpeed = 140.0f;

    private GameObject rocket;
    private GameObject gunpoint;
    public bool shoot;
    
    /// <summary>
    /// Static, so every Shooting instance shares it; Start resets it to 0 for a new player.
    /// </summary>
    public static int times = 0;

    void Start()
    {
        gunpoint = this.transform.gameObject;
        times = 0;
    }

    void Update()
    {
            if (Input.GetKeyDown("space"))
            {
                ShootMissile();
            }  
        else
        {
                shoot = false;
        }

    }

    public void ShootMissile()
    {
            // Once four missiles have been fired, times is 4, and further calls return without
            // effect until RealodBullet sets it back to 0.
            if (times > 3)
            {
                return;
            }

            Debug.Log(this.transform.position);

            shoot = true;
            // The counter is raised before Rocketshooting, so the first shot runs with times 1 and
            // uses mount 1.
            times += 1;
            Rocketshooting();

            SoundHandler.Instance.PlayShoot();
        
    }

    void Rocketshooting()
    {
        if (shoot && times == 1)
            {
            rocket = Instantiate(Missileprefab);
            rocket.gameObject.tag = "Missile";
            // Each missile gets its own Rigidbody with no gravity and frozen rotation, so it moves
            // only on the velocity set below.
            rocket.AddComponent<Rigidbody>();
            rocket.GetComponent<Rigidbody>().useGravity = false;
            rocket.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            // The missile spawns 0.04 units below and 1 unit ahead of its mount.
            rocket.transform.position = new Vector3(Rocket1.transform.position.x, Rocket1.transform.position.y - 0.04f, Rocket1.transform.position.z + 1f);
            shoot = false;
            Rocket1.GetComponent<Renderer>().enabled = false;
            rocket.transform.rotation = gunpoint.transform.rotation;
            // Speed is the base 140 plus the player's z velocity, along the player's forward
            // direction. Example: at a player z velocity of 20, the missile leaves at 160.
            rocket.GetComponent<Rigidbody>().velocity = transform.forward * (_fBulletSpeed + gameObject.GetComponent<Rigidbody>().velocity.z); 
           
        }

        else if (shoot && times == 2)
        {
            // Mounts 2 and 3 use the second prefab; mounts 1 and 4 use the first.
            rocket = Instantiate(Missileprefab2);
            rocket.AddComponent<Rigidbody>();
            rocket.GetComponent<Rigidbody>().useGravity = false;
            rocket.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            rocket.transform.position = new Vector3(Rocket2.transform.position.x, Rocket2.transform.position.y - 0.04f, Rocket2.transform.position.z + 1f);
            shoot = false;
            Rocket2.GetComponent<Renderer>().enabled = false;
            rocket.transform.rotation = gunpoint.transform.rotation;
            rocket.GetComponent<Rigidbody>().velocity = transform.forward * (_fBulletSpeed + gameObject.GetComponent<Rigidbody>().velocity.z);
        }

        else if (shoot && times == 3)
        {
            rocket = Instantiate(Missileprefab2);
            rocket.AddComponent<Rigidbody>();
            rocket.GetComponent<Rigidbody>().useGravity = false;
            rocket.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            rocket.transform.position = new Vector3(Rocket3.transform.position.x, Rocket3.transform.position.y - 0.04f, Rocket3.transform.position.z + 1f);
            shoot = false;
            Rocket3.GetComponent<Renderer>().enabled = false;
            rocket.transform.rotation = gunpoint.transform.rotation;
            rocket.GetComponent<Rigidbody>().velocity = transform.forward * (_fBulletSpeed + gameObject.GetComponent<Rigidbody>().velocity.z);
        }

        else if (shoot && times == 4)
        {
            rocket = Instantiate(Missileprefab);
            rocket.AddComponent<Rigidbody>();
            rocket.GetComponent<Rigidbody>().useGravity = false;
            rocket.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            // The fourth missile is also shifted 0.04 units in x.
            rocket.transform.position = new Vector3(Rocket4.transform.position.x + 0.04f, Rocket4.transform.position.y - 0.04f, Rocket4.transform.position.z + 1f);
            shoot = false;
            Rocket4.GetComponent<Renderer>().enabled = false;
            rocket.transform.rotation = gunpoint.transform.rotation;
            rocket.transform.RotateAround(rocket.transform.GetChild(0).transform.position, new Vector3(0, 0, 1), 360);
            rocket.GetComponent<Rigidbody>().velocity = transform.forward * (_fBulletSpeed + gameObject.GetComponent<Rigidbody>().velocity.z);
        }


   
    }

    public void RealodBullet() 
    {
        // Resetting the counter to 0 allows four more shots.
        times = 0;
        Rocket1.GetComponent<Renderer>().enabled = true;
        Rocket2.GetComponent<Renderer>().enabled = true;
        Rocket3.GetComponent<Renderer>().enabled = true;
        Rocket4.GetComponent<Renderer>().enabled = true;
    }
}
