/*
 * Shows three life icons, found by the names Life 1 to Life 3, with the life or death sprite.
 * Start copies the sprites into static fields so that the static refill and die can use them.
 */
namespace UntitledProject{
	using UnityEngine;
	using System;

	[Serializable]
	public class LivesUI : MonoBehaviour {
		public	Sprite life;
		public	Sprite death;
		[NonSerialized]
		public	static Sprite life_;
		[NonSerialized]
		public	static Sprite death_;
		public	void Start() {
			// Until this runs, refill and die would assign null sprites.
			life_ = life;
			death_ = death;
		}

		public	void Update() {
		
		}

		public static	void refill() {
			for (int i = 1; i <= 3; i++) {
				((SpriteRenderer) GameObject.Find("Life " + i).GetComponent(typeof(SpriteRenderer))).sprite = life_;
				Color color = ((SpriteRenderer) GameObject.Find("Life " + i).GetComponent(typeof(SpriteRenderer))).color;
				color.a = 1;
				((SpriteRenderer) GameObject.Find("Life " + i).GetComponent(typeof(SpriteRenderer))).color = color;
			}
		}

		public static	void die(int i) {
			((SpriteRenderer) GameObject.Find("Life " + i).GetComponent(typeof(SpriteRenderer))).sprite = death_;
			Color color = ((SpriteRenderer) GameObject.Find("Life " + i).GetComponent(typeof(SpriteRenderer))).color;
			// A lost life stays visible at 65% opacity, and refill restores full opacity.
			color.a = 0.65f;
			((SpriteRenderer) GameObject.Find("Life " + i).GetComponent(typeof(SpriteRenderer))).color = color;
		}
	}
}
