/*
 * Each frame copies animState into the Animator's integer parameter "State".
 */
using System;


using UnityEngine;

[Serializable]
public partial class AnimController : MonoBehaviour
{
	public int animState;
	public Animator anim;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		anim.SetInteger("State", animState);
	}
}
