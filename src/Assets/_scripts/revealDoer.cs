/*
 * Each frame, even in edit mode, copies the position of the object named playerText into the
 * shared material's _PlayerPosition shader property.
 */
using UnityEngine;

[ExecuteInEditMode]
  public class revealDoer : MonoBehaviour {
    public Transform player;
	public string playerText = "";
	public virtual void Start () {
	
	player = GameObject.Find(playerText).transform;

	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (player != null)
        renderer.sharedMaterial.SetVector ("_PlayerPosition", player.position);
    }
  }
