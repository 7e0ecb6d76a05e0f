using UnityEngine;

public class movieScreen : MonoBehaviour {


public MovieTexture mov;

	// Use this for initialization
	public virtual void Start () 
	{
		// The main texture must be a MovieTexture, or the cast throws.
		mov = (MovieTexture)renderer.material.mainTexture;
		mov.Play();


	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(Input.GetButtonDown("aButton"))
			Application.LoadLevel("level1");
	}
}
