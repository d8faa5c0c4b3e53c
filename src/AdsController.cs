/*
 * Keeps the last awakened instance in a static field and creates an Android Java plugin object.
 */
using System;


using UnityEngine;

[Serializable]
public partial class AdsController : MonoBehaviour
{
	[NonSerialized]
	static AdsController s_Controller;
	[NonSerialized]
	static AndroidJavaObject jo;
	public virtual void Awake()
	{
		s_Controller = this;
		jo = new AndroidJavaObject("com.example.GooglePlayPlugin.PlayAds");
	}
}
