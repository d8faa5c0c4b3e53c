/*
 * Replaces itself with a clone of prefab at its own position, keeps the prefab's name, then
 * destroys itself.
 */
using System;


using UnityEngine;

[Serializable]
public partial class PrefabLoader : MonoBehaviour
{
	public GameObject prefab;
	
	public virtual void Start()
	{
		(Instantiate(prefab, transform.position, Quaternion.identity) as GameObject).name = prefab.name;
		
		Destroy(this.gameObject);
	}
	
	public virtual void Update()
	{
	}
}
