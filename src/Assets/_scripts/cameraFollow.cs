/*
 * Keeps the camera framed on two characters. Each frame it sets z from the distance between them,
 * then x to their midpoint and y to the midpoint plus yOffset.
 */
using UnityEngine;

public class cameraFollow : MonoBehaviour {

public Transform charLight;
public Transform charDark;

public float yOffset;
public float zOffset;
public float zOrig;

public float zMod = 1;

public float distMid = 5;


	// Use this for initialization
	public virtual void Start () {

	// The starting z is the base that the character distance is subtracted from. With zOrig -10, a
	// distance of 4, zMod 1 and zOffset 0, z becomes -14.
	zOrig = transform.position.z;


	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		//set zoom
		float charZoom = (zOrig - charDist()) * zMod - zOffset;
		// x and y are zero only briefly. The next two assignments replace them with the midpoint
		// values.
		transform.position = new Vector3(0,0,charZoom);


		//set x pos
		Vector2 midPoint = charMidpoint();
		float xPos = midPoint.x;
		transform.position = new Vector3(xPos, transform.position.y,transform.position.z);

		//set ypos
		float yPos = midPoint.y + yOffset;
		transform.position = new Vector3(transform.position.x, yPos, transform.position.z);
	}

	public virtual Vector2 charMidpoint()
	{
		return (Vector2)charLight.position + ((Vector2)charDark.position - (Vector2)charLight.position ) / 2;
	}

	public virtual float charDist()
	{
		return Vector3.Distance(charLight.position, charDark.position);
	}
}
