/*
 * Moves a spike at game speed and reports player contact. It hides its renderer when touching
 * anything whose name contains "Spikes". It is destroyed after leaving "Left", and on leaving
 * "Right" it clones itself at the same y, one width to its right.
 */
using System;


using UnityEngine;

[Serializable]
public partial class SpikeBehaviour : MonoBehaviour
{
	public virtual void Start()
	{
		renderer.enabled = true;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void FixedUpdate()
	{
		var velocity = transform.rigidbody2D.velocity;
		velocity.x = GameMaster.gameSpeed;
		transform.rigidbody2D.velocity = velocity;
	}
	
	public virtual void OnTriggerEnter2D( Collider2D colInfo )
	{
		if(colInfo.gameObject.name == "Player")
		{
			GameMaster.playerHit();
		}
		if(colInfo.gameObject.name.IndexOf("Spikes") >= 0)
		{
			// Hiding on contact with another "Spikes" object keeps overlapping copies from both
			// showing; Start turns the renderer back on.
			renderer.enabled = false;
		}
	}
	
	public virtual void setSpikeTrigger()
	{
	}
	
	public virtual void resetSpike()
	{
	}
	
	// delete me !
	// - and instantiate on center right x-position
	public virtual void OnTriggerExit2D( Collider2D colInfo )
	{
		if(colInfo.gameObject.name == "Left")
		{
			Destroy(this.gameObject);
		}
		 
		if(colInfo.gameObject.name == "Right")
		{
			var spikeRightEdge = transform.position.x + renderer.bounds.size.x;
			// The clone keeps this object's name so later name checks still match.
			var spike = Instantiate(this.gameObject, new Vector2(spikeRightEdge, transform.position.y), Quaternion.identity) as GameObject;
			spike.name = this.gameObject.name;
		}
	}
}
