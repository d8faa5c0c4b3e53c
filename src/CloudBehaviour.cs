/*
 * Counts down a per-cloud timer and, each time it runs out, drops a random raindrop prefab at the
 * cloud's position; the cloud destroys itself after leaving the "Left" trigger.
 */
using System;


using UnityEngine;

[Serializable]
public partial class CloudBehaviour : MonoBehaviour
{
	[NonSerialized]
	public static float start = 5;
	/// <summary>
	/// This is copied from the static start when the instance is created, and it is refilled from
	/// start again on every drop.
	/// </summary>
	[NonSerialized]
	public float interval = start;
	public GameObject[] rainDrop_arr;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		interval -= Time.deltaTime;
		if(interval <= 0)
		{
			interval = start;
			int rand = UnityEngine.Random.Range(0, rainDrop_arr.Length);
			var rain = Instantiate(rainDrop_arr[rand], this.transform.position, Quaternion.identity) as GameObject;
			var rainScale = rain.transform.localScale;
			// Each drop gets half the cloud's x and y scale, so a cloud at scale 1.2 produces a
			// drop at 0.6.
			rainScale.x = this.transform.localScale.x * 0.5f;
			rain.transform.localScale = rainScale;
			
			rainScale = rain.transform.localScale;
			rainScale.y = this.transform.localScale.y * 0.5f;
			rain.transform.localScale = rainScale;
			
			var rainPosition = rain.transform.position;
			// Offsets the drop slightly in z so it does not share the cloud's exact depth.
			rainPosition.z += 0.001f;
			rain.transform.position = rainPosition;
			
		}
	}
	
	// delete me !
	public virtual void OnTriggerExit2D(Collider2D colInfo)
	{
		if(colInfo.gameObject.name == "Left")
			Destroy(this.gameObject);
	}
}
