/*
 * Moves an obstacle at game speed and reports player contact to GameMaster. It destroys itself
 * after leaving "Left". On leaving "Right", unless dontSpawn is set, it asks the ObstacleMaster to
 * spawn the next obstacle at its right edge.
 */
using System;

using UnityEngine;

[Serializable]
public partial class ObstacleBehaviour : MonoBehaviour
{
	public bool dontSpawn;
	GameObject obstacleMaster;
	
	public virtual void Start()
	{
		// Looked up once, so an object named "_Obstacle Master" must exist when Start runs.
		obstacleMaster = GameObject.Find("_Obstacle Master");
	}
	
	public virtual void FixedUpdate()
	{
		var velocity = transform.rigidbody2D.velocity;
		velocity.x = GameMaster.gameSpeed;
		transform.rigidbody2D.velocity = velocity;
	}
	
	public virtual void OnTriggerEnter2D(Collider2D colInfo)
	{
		if(colInfo.gameObject.name == "Player")
		{
			GameMaster.playerHit();
		}
	}
	
	// delete me !
	// - and instantiate on center right x-position
	public virtual void OnTriggerExit2D( Collider2D colInfo )
	{
		if(colInfo.gameObject.name == "Left")
			Destroy(this.gameObject);
		 
		if(colInfo.gameObject.name == "Right" && !dontSpawn)
		{
			var obstacleRightEdge = transform.position.x + renderer.bounds.size.x;
			// Returns 0 to obstacleCount minus 1; with the default count of 2 that is 0 or 1.
			var rand = UnityEngine.Random.Range(0, ObstacleMaster.obstacleCount);
			
			// Mountain types 3 and 4 always force another mountain, whatever rand is.
			if(rand == 0 || ObstacleMaster.mountainType == 3 || ObstacleMaster.mountainType == 4)
			{
				// After mountain types 1 or 2 the next mountain is pushed a further obstacleSpread
				// to the right.
				if(ObstacleMaster.mountainType == 1 || ObstacleMaster.mountainType == 2)
					obstacleRightEdge += GameMaster.obstacleSpread;
				
				(obstacleMaster.GetComponent(typeof(ObstacleMaster)) as ObstacleMaster).SpawnObstacle(0, obstacleRightEdge);
			}
			else if(rand == 1 || rand == 2)
			{
				// A robin or spikes always gets the extra obstacleSpread gap.
				obstacleRightEdge += GameMaster.obstacleSpread;
				(obstacleMaster.GetComponent(typeof(ObstacleMaster)) as ObstacleMaster).SpawnObstacle(rand, obstacleRightEdge);
			}
		}
	}
}
