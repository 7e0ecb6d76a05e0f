/*
 * Ends the level once both characters have entered this trigger. A countdown then starts, the
 * camera target is held at z -100 each frame, and nextLevel loads when the timer runs out.
 */
using UnityEngine;

public class endLevel : MonoBehaviour {

public string nextLevel = "mainMenu";
private bool finishLight;
private bool finishDark;
public GameObject camTarget;
private float winTimer = 1;
private bool countdown = false;


	// Use this for initialization
	public virtual void Start () {
	
		camTarget = GameObject.Find("cameraTarget");

	}
	
	// Update is called once per frame
	public virtual void Update () 
	{

		if(finishLight == true && finishDark == true)
			countdown = true;

		if(countdown == true)
		{
			winTimer -= Time.deltaTime;

			//zoom the camera
		float z = -100;

		camTarget.transform.position = new Vector3(camTarget.transform.position.x, camTarget.transform.position.y, z);
		
		}

		// winTimer only drops while countdown is on, so nothing loads before both flags are set.
		// With the default of 1, the load comes about one second later.
		if(winTimer < 0)
			Application.LoadLevel(nextLevel);

	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "CharLight")
			finishLight = true;

		if(other.tag =="CharDark")
			finishDark = true;
	}
}
