using System;


using UnityEngine;

[Serializable]
public partial class CollectableBehaviour : MonoBehaviour
{
	public Animator anim;
	public AudioSource myAudio;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void FixedUpdate()
	{
		//Move Position to the Left at gameSpeed
		if(rigidbody2D != null)
		{
			var velocity = rigidbody2D.velocity;
			velocity.x = GameMaster.gameSpeed;
			rigidbody2D.velocity = velocity;
		}
	}
	
	public virtual void OnTriggerEnter2D( Collider2D colInfo )
	{
		if(colInfo.gameObject.name == "Player")
		{
			
			// Turning off the collider first stops a second pickup while the capture animation
			// plays.
			collider2D.enabled = false;
			
			anim.SetTrigger("capture");
			
			//Increase CrownCount variable if Crown or Big Crown get hit
			if(this.gameObject.name == "Crown" || this.gameObject.name == "Big Crown")
			{
				GameMaster.increaseCrownCount(this.gameObject.name);
			}
			
			//Increase Timer Value if Timer Up or Timer Down get hit
			if(this.gameObject.name == "Timer Up" || this.gameObject.name == "Timer Down")
			{
				GameMaster.handleTimer(this.gameObject.name);
			}
			
			//Play a Sound
			
			if( myAudio != null )	//Make sure the AudioSource exists before calling Play()
			{
				myAudio.Play();
			}
			
			// Depends on an object named "_Game Master" with a GameMaster component being present
			// in the scene.
			var gm = GameObject.Find("_Game Master").GetComponent(typeof(GameMaster)) as GameMaster;
			gm.spawnAddedScore(this.name);
		}
	}
	
	public virtual void DestroyMe()
	{
		Destroy(this.gameObject);
	}
}
