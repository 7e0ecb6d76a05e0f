/*
 * Drives one of two player characters: charMode "light" reads the Char1 inputs and "dark" reads
 * Char2. Horizontal input adds to the rigidbody's x velocity up to a cap and picks the walk, idle
 * or jump animation. The run axis swaps in the run speed and acceleration. After input, each frame
 * turns the model toward its facing, applies deceleration and counts down the health timer.
 * Trigger hits move the character to the nearest Respawn object or bounce it away.
 */
using UnityEngine;

public class movementScript : MonoBehaviour {

public string charMode ="light";

public float maxSpeed =10;
public float origMaxSpeed = 10;
public float maxRunSpeed = 15;
public float acceleration =1;
public float origAcceleration = 1;
public float runAcceleration =2;
public float deceleration = 0.5f;
public float jumpPower = 100;
/// <summary>
/// Cleared when a jump starts and set again by groundCollideController. It also gates the walk and
/// idle animations.
/// </summary>
public bool jumpable=true;

public float rotSpeed=0.5f;

public Vector3 targetRot = new Vector3(0, 0, 0);

public float deadZone = 0.1f;

public GameObject characterObj;
public GameObject charMesh;

public int health = 3;
/// <summary>
/// Counts down to 0. A trigger entry below 0.01 costs one health and resets the timer to
/// healthOrig, which gives a gap between losses.
/// </summary>
public float healthTimer = 3;
public float healthOrig = 3;

public GameObject deathParticle;

	// Use this for initialization
	public virtual void Start () {

	}
	
	// Update is called once per frame

	public virtual void Update () 
	{
		//LIGHT CHARACTER CONTROLS
		if(charMode == "light")
			{
			//left movement
		if(Input.GetAxis("HorizontalChar1")  < -deadZone)
			{
				if(jumpable)
					crossFade("walk");
				forceLeft();
			}
			//right movement
			if(Input.GetAxis("HorizontalChar1") > deadZone)
			{
				if(jumpable)
					crossFade("walk");
		
				forceRight();
			}

			//reset to idle anim
			if(Input.GetAxis("HorizontalChar1") < deadZone && Input.GetAxis("HorizontalChar1") > -deadZone && jumpable == true)
				crossFade("idle");


			//jumping
			if(Input.GetButtonDown("JumpChar1"))
			{
				// The jump clip plays at once with jumpLoop queued after it, even when jump() adds
				// no force because jumpable is false.
				crossFadeQueued("jump", "jumpLoop");
				jump ();
			}

			//running
			if(Input.GetAxis("RunChar1") > 0.1f)
			{
				// Run values are rewritten every frame, so releasing the run axis restores the
				// original speed and acceleration.
				maxSpeed = maxRunSpeed;
				acceleration = runAcceleration;
			}
			else
			{
				maxSpeed = origMaxSpeed;
				acceleration = origAcceleration;
			}

			}

		//DARK CHARACTER CONTROLS
		else if(charMode == "dark")
		{
			//left movement
		if(Input.GetAxis("HorizontalChar2")  < -deadZone)
			{
				if(jumpable)
					crossFade("walk");
				forceLeft();
			}
			//right movement
			if(Input.GetAxis("HorizontalChar2") > deadZone)
			{
				if(jumpable)
					crossFade("walk");

				forceRight();
			}

			//reset to idle anim
			if(Input.GetAxis("HorizontalChar2") < deadZone && Input.GetAxis("HorizontalChar2") > -deadZone && jumpable == true)
				crossFade("idle");


			//jumping
			if(Input.GetButtonDown("JumpChar2"))
			{
				crossFadeQueued("jump", "jumpLoop");
				jump ();
			}

			//running
			if(Input.GetAxis("RunChar2") > 0.1f)
			{
				maxSpeed = maxRunSpeed;
				acceleration = runAcceleration;
			}
			else
			{
				maxSpeed = origMaxSpeed;
				acceleration = origAcceleration;
			}

		}

		// These run after input in either mode, so deceleration works against the acceleration
		// just added. With acceleration 1 and deceleration 0.5, holding a direction nets +0.5 per
		// frame.
		controlCharacterRotation();
		decelerate();
		decrementHealthTimer();
	}

	public virtual void crossFade(string anim)
	{
		
		charMesh.animation.CrossFade(anim, 0.2f);


	}

	public virtual void crossFadeQueued(string anim, string next)
	{
		charMesh.animation.CrossFade(anim, 0.2f);
		charMesh.animation.CrossFadeQueued(next, 0.2f, QueueMode.CompleteOthers);

	}

	public virtual void decrementHealthTimer()
	{
	if(healthTimer > 0)
		healthTimer -= Time.deltaTime;
	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{


		string damStr = "";
		if(charMode == "light")
			damStr = "DamageLight";
		else if(charMode == "dark")
			damStr = "DamageDark";

		// The shared Damage tag hits both characters. DamageLight or DamageDark hits only the
		// matching one.
		if(other.tag == "Damage" || other.tag == damStr)
		{
			Instantiate(deathParticle, transform.position, Quaternion.identity);
			death();
		}

		// Pushes the character away from the bouncer along the line from the bouncer's position to
		// its own, with magnitude 2000.
		if(other.tag == "Bouncer")
			addForce(transform.position,other.transform.position, 2000);

		// This check runs on every trigger entry, not only on damage.
		if(healthTimer < 0.01f)
			{
			health--;
			healthTimer = healthOrig;
			}
			
	}

	public virtual void addForce(Vector3 target, Vector3 origin, float force)
	{
		// Normalizing makes the push the full force regardless of distance. If the two points
		// coincide, the direction is zero and no force is added.
		Vector3 direction = (target - origin).normalized;
		
		rigidbody2D.AddForce(new Vector2(direction.x * force, direction.y * force));

	}

	public virtual void controlCharacterRotation()
	{
		 Quaternion tempQuaternion = Quaternion.Euler(targetRot);
		characterObj.transform.rotation = Quaternion.Slerp(characterObj.transform.rotation, tempQuaternion, Time.deltaTime * rotSpeed);

	}

	public virtual void checkGround()
	{
		if(rigidbody2D.velocity.y < 1 && rigidbody2D.velocity.y > -1)
		{
			jumpable = true;
		}
		else
		{
			jumpable = false;
		}
	}

public virtual void decelerate()
{
	//left deceleration
	if(rigidbody2D.velocity.x < 0)
	{
		// Moves x velocity toward zero. The clamp below stops it from crossing over: -0.3 + 0.5 =
		// 0.2 becomes 0.
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x + deceleration, rigidbody2D.velocity.y);
	
			if(rigidbody2D.velocity.x > 0)
		{
		        rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
		}
	}

	//right deceleration
	if(rigidbody2D.velocity.x > 0)
	{
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x - deceleration, rigidbody2D.velocity.y);
	
		if(rigidbody2D.velocity.x < 0)
		{
		        rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
		}
	}

}

//movement functions
public virtual void forceLeft()
	{
	// Acceleration is added only while under the cap, so one step can overshoot it. At -9.5 with a
	// cap of 10 and acceleration 1, velocity reaches -10.5.
	if(rigidbody2D.velocity.x > -maxSpeed)
		{

			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x - acceleration, rigidbody2D.velocity.y);
			// Moving left turns the model to 90 on y; moving right uses -90.
			targetRot = new Vector3(0, 90, 0);

	
		
		}
	}

	public virtual void forceRight()
	{
	if(rigidbody2D.velocity.x < maxSpeed)
		{

			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x + acceleration, rigidbody2D.velocity.y);
			targetRot = new Vector3(0, -90, 0);
		}

	}

	public virtual void jump()
	{
		if(jumpable == true)
		{

		rigidbody2D.AddForce(new Vector2(0, jumpPower));
		// Cleared at once, so a second press before landing adds no force.
		jumpable = false;
		}
	}

	public virtual void death()
	{
		GameObject[] all = GameObject.FindGameObjectsWithTag("Respawn");
		GameObject nearest = null;
		// A large starting value makes the first Respawn object checked the nearest so far.
		float nearestDistance = 1e8f;
		
		for( int i = 0; i < all.Length; i++ )
		{
			float distance = Vector3.Distance(transform.position, all[i].transform.position);
			
			if( distance < nearestDistance ) 
			{
				nearest = all[i];
				nearestDistance = distance;
			}
		}
		
		transform.position = nearest.transform.position;
	}
}
