/*
 * While a collider tagged Jumpable stays inside this trigger, it sets jumpable on parentObj's
 * movementScript so that character can jump again.
 */
using UnityEngine;

public class groundCollideController : MonoBehaviour {

public GameObject parentObj;

	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void OnTriggerStay2D(Collider2D other)
	{
		if(other.tag == "Jumpable" )
			parentObj.GetComponent<movementScript>().jumpable = true;
	}
}
