/*
 * Loads the scene named "game" when GoToWorldScreen is called.
 */
using System;


using UnityEngine;

[Serializable]
public partial class SplashMaster : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void GoToWorldScreen ()
	{
		Application.LoadLevel("game");
	}
}
