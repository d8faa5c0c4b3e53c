/*
 * Each frame fits three box colliders to the screen edges. On a random timer it spawns a cloud
 * just past the right edge with a random height and scale; larger clouds move left faster and are
 * shifted further in z. The timer fields are static, so every CloudMaster shares them.
 */
using System;


using UnityEngine;

[Serializable]
public partial class CloudMaster : MonoBehaviour
{
	public BoxCollider2D leftWall;
	public BoxCollider2D rightWall;
	public BoxCollider2D bottomWall;
	[NonSerialized]
	public static float start = 1;
	[NonSerialized]
	public static float interval = start;
	public GameObject[] cloud_arr;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		// The wall height is the world y of twice the screen height.
		leftWall.size = new Vector2(2, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 2f, 0)).y);
		
		// The 2-unit-wide wall is centred one unit left of the screen's left edge, so its inner
		// face lies on that edge.
		leftWall.center = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x - 1, 0);
		
		rightWall.size = new Vector2(2, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 2f, 0)).y);
		
		rightWall.center = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 1, 0);
		
		bottomWall.size = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 2f, 0, 0)).x, 2);
		
		bottomWall.center = new Vector2(0, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y - 1);
		
		interval -= Time.deltaTime;
		if(interval <= 0)
		{
			// The integer overload returns 5 to 9 inclusive, so clouds come every 5 to 9 seconds.
			start = UnityEngine.Random.Range(5, 10);
			interval = start;
			var rand = UnityEngine.Random.Range(0, cloud_arr.Length);
			// Placing the centre half the prefab's width past the wall centre puts the cloud's
			// left edge on the wall centre.
			var cloud = Instantiate(cloud_arr[rand], new Vector2(rightWall.center.x + ((cloud_arr[rand]).renderer.bounds.size.x / 2), UnityEngine.Random.Range(0f, 4f)), Quaternion.identity) as GameObject;
			var newScale = UnityEngine.Random.Range(0.5f, 1.5f);
			cloud.transform.localScale = new Vector3(newScale, newScale, newScale);
			
			var cloudVelocity = cloud.rigidbody2D.velocity;
			// Speed follows scale; a scale of 1.5 moves left at 1.5 units per second.
			cloudVelocity.x = -newScale;
			cloud.rigidbody2D.velocity = cloudVelocity;
			
			var cloudPosition = cloud.transform.position;
			cloudPosition.z -= newScale;
			cloud.transform.position = cloudPosition;
		}
	}
}
