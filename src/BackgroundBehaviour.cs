/*
 * Scrolls a background tile at a fraction of the game speed, removes it past the "Left" trigger,
 * and clones it to its right on leaving "Right".
 */
using System;


using UnityEngine;

[Serializable]
public partial class BackgroundBehaviour : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void FixedUpdate()
	{
		var velocity = transform.rigidbody2D.velocity;
		// The tile moves at a fifth of gameSpeed; for example, a gameSpeed of 10 gives an x
		// velocity of 2.
		velocity.x = GameMaster.gameSpeed * 0.2f;
		transform.rigidbody2D.velocity = velocity;
	}
	
	// delete me !
	// - and instantiate on center right x-position
	public virtual void OnTriggerExit2D( Collider2D colInfo )
	{
		if(colInfo.gameObject.name == "Left")
			Destroy(this.gameObject);
		 
		if(colInfo.gameObject.name == "Right")
		{
			// The clone starts one rendered width to the right, at the negated world y of the
			// screen's top edge.
			var bg = Instantiate(this, new Vector2(transform.position.x + renderer.bounds.size.x, -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y), Quaternion.identity) as BackgroundBehaviour;
			bg.gameObject.name = this.name;
		}
	}
}
