/*
 * Patrols an object back and forth between two waypoints while it hops. Every half second it
 * pushes its 2D rigidbody upward. It moves along x toward currTarget at speed and turns to face
 * that way. It swaps targets when it enters either waypoint's trigger.
 */
using UnityEngine;

public class enemyWaypointSystem : MonoBehaviour {

public GameObject wp1;
public GameObject wp2;
public GameObject currTarget;
public float speed=1;
public float rotSpeed = 10;
private Vector3 targetRot;

public float jumpTimer=0.5f;
	// Use this for initialization
	public virtual void Start () 
	{
		targetRot = new Vector3(0, 90, 0);

		currTarget = wp1;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// The timer resets to 0.5 after each push, so an upward force of 100 is added about twice
		// a second.
		if(jumpTimer < 0)
		{
			rigidbody2D.AddForce(new Vector2(0,100));
			jumpTimer =0.5f;
		}
		else
			jumpTimer -= Time.deltaTime;

		controlCharacterRotation();

		// Only x is compared. When both x values are equal, the object stays put and targetRot
		// keeps its last value.
		if(currTarget.transform.position.x < transform.position.x)
		{
			targetRot = new Vector3(0,-90,0);
			 float x = transform.position.x - speed * Time.deltaTime;
			transform.position = new Vector3(x,transform.position.y, transform.position.z);
		}
		else if(currTarget.transform.position.x > transform.position.x)
		{
			targetRot = new Vector3(0,90,0);		
			float x = transform.position.x + speed * Time.deltaTime;
			transform.position = new Vector3(x,transform.position.y, transform.position.z);
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		// The target changes only on entering wp1 or wp2. Other triggers are ignored.
		if(other.gameObject == wp1)
			currTarget = wp2;
		else if(other.gameObject == wp2)
			currTarget = wp1;
	}

	public virtual void controlCharacterRotation()
	{
		 Quaternion tempQuaternion = Quaternion.Euler(targetRot);
		// Each frame closes a fraction of the remaining turn. With rotSpeed 10 at 60 fps, that is
		// about a sixth.
		transform.rotation = Quaternion.Slerp(transform.rotation, tempQuaternion, Time.deltaTime * rotSpeed);

	}

}
