/*
 * Each frame stretches the sprite so it exactly fills the orthographic view of uiCamera.
 */
using System;


using UnityEngine;

[Serializable]
public partial class ScaleToScreen : MonoBehaviour
{
	public Camera uiCamera;
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		var renderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		
		if(renderer == null)
		{
			return;
		}
		
		transform.localScale = new Vector3(1, 1, 1);
		
		var width = renderer.sprite.bounds.size.x;
		var height = renderer.sprite.bounds.size.y;

		var worldScreenHeight = uiCamera.orthographicSize * 2;
		// For example, orthographicSize 5 on a 1920×1080 screen gives a 10-high by about
		// 17.78-wide view; a 2×1 sprite then scales to about 8.89 by 10.
		var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		
		// Resize sprite for width first,
		// then resize height.
		var widthScale = worldScreenWidth / width;
		var scale = transform.localScale;
		scale.x = widthScale;
		transform.localScale = scale;
		
		var heightScale = worldScreenHeight / height;
		scale = transform.localScale;
		scale.y = heightScale;
		transform.localScale = scale;
	}
}
