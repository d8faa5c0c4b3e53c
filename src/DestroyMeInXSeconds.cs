/*
 * A coroutine in Start destroys the object once the static seconds value, 10 by default, has
 * elapsed.
 */
using System.Collections;
using System;


using UnityEngine;

[Serializable]
public partial class DestroyMeInXSeconds : MonoBehaviour
{
	[NonSerialized]
	public static int seconds = 10;
	
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(seconds);			// after x seconds destroy this object gameobject.
		
		Destroy(this.gameObject);
	}
	
	public virtual void Update()
	{
	}
}
