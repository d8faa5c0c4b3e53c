/*
 * Each physics step drives the player's velocity from device tilt and clamps both axes to
 * maxSpeed. It also runs the post-hit blink and returns the player to the origin whenever it is
 * not visible. Hit state is held in static flags; setFlashing starts the blink only while lives
 * remain.
 */
using System;


using UnityEngine;

[Serializable]
public partial class PlayerBehaviour : MonoBehaviour
{
	public Animator anim;
	public float maxSpeed;
	[NonSerialized]
	public static int flashInterval;
	/// <summary>
	/// This evaluates to 105 physics steps before flashing stops.
	/// </summary>
	int flashInterval_end = 5 * 2 * 10 + 5;
	[NonSerialized]
	public static bool isHit;
	[NonSerialized]
	public static bool isFlashing;
	public AudioSource hitSound;
	
	public virtual void Start()
	{
	}
	
	public virtual void FixedUpdate()
	{
		var accelerometerFix = maxSpeed * 2f / 3f;
		var acceleration = Vector3.zero;

		// Upward tilt is discarded, so only zero or negative tilt changes the vertical speed.
		acceleration.y = Input.acceleration.y * accelerometerFix;
		if(acceleration.y > 0)
		{
			acceleration.y = 0;
		}
		// This simplifies to 2a + f. With maxSpeed 9, f is 6: no tilt gives 6, a tilt of -0.5
		// gives 0, and a tilt of -1 gives -6.
		acceleration.y = acceleration.y + accelerometerFix * (1 - (acceleration.y / -accelerometerFix));
		
		var velocity = rigidbody2D.velocity;
		velocity.y = Mathf.Clamp(acceleration.y, -maxSpeed, maxSpeed);
		rigidbody2D.velocity = velocity;
		
		// Horizontal tilt is scaled by 20 and then clamped, so with maxSpeed 9 a tilt of 0.45 or
		// more gives full speed.
		acceleration.x = Input.acceleration.x * 20;
		velocity = rigidbody2D.velocity;
		velocity.x = Mathf.Clamp(acceleration.x, -maxSpeed, maxSpeed);
		rigidbody2D.velocity = velocity;
		
		
		if(isFlashing)
		{				
			flashInterval++;
			// Alpha is 0 for five steps and then 1 for five steps, which makes a 10-step blink.
			if(flashInterval % 10 < 5)
			{
				var color = (GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color;
				color.a = 0;
				(GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = color;
			}
			else
			{
				var color = (GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color;
				color.a = 1;
				(GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = color;
			}
			
			if(flashInterval > flashInterval_end)
			{
				isFlashing = false;
			}
			
		}
		
		anim.SetBool("hit", isHit);
		
		//Ensures character doesn't wander off if rigidbody2D is still atm
		if(!renderer.isVisible)
		{
			transform.position = new Vector2(0, 0);
		}
	}
	
	public virtual void setFlashing()
	{
		if(GameMaster.playerLives > 0)
		{
			isFlashing = true;
		}
		
		isHit = false;
	}
	
	public virtual void playHitSound()
	{
		//Avoid sounds stacking on top of each other
		if(!hitSound.isPlaying)
		{
			hitSound.Play();
		}
	}
	
	public virtual void OnCollisionEnter2D( Collision2D colInfo )
	{
	}
	
	public virtual void OnCollisionExit2D( Collision2D colInfo )
	{
	}
}
