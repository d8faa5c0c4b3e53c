/*
 * A raindrop that destroys itself once it exits a collider named "Bottom".
 */
using System;


using UnityEngine;

[Serializable]
public partial class RaindropBehaviour : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void OnTriggerExit2D(Collider2D colInfo)
	{
		if(colInfo.gameObject.name == "Bottom")
			Destroy(this.gameObject);
	}
}
