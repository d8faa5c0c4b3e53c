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
			life_ = life;
			death_ = death;
		}

		public	void Update() {
		
		}

		public static	void refill() {
			// Expects scene objects named "Life 1" to "Life 3".
			for (int i_ = 1; (i_ <= 3); i_++) {
				((SpriteRenderer) GameObject.Find("Life " + i_).GetComponent(typeof(SpriteRenderer))).sprite = life_;
				int i = 1;
				Color color = ((SpriteRenderer) GameObject.Find("Life " + i_).GetComponent(typeof(SpriteRenderer))).color;
				color.a = i;
				((SpriteRenderer) GameObject.Find("Life " + i_).GetComponent(typeof(SpriteRenderer))).color = color;
			}
		}

		/// <summary>
		/// i must be 1 to 3 to match a "Life " object name.
		/// </summary>
		public static	void die(int i) {
			((SpriteRenderer) GameObject.Find("Life " + i).GetComponent(typeof(SpriteRenderer))).sprite = death_;
			// A lost life stays visible but dimmed.
			float alpha = 0.65f;
			Color color = ((SpriteRenderer) GameObject.Find("Life " + i).GetComponent(typeof(SpriteRenderer))).color;
			color.a = alpha;
			((SpriteRenderer) GameObject.Find("Life " + i).GetComponent(typeof(SpriteRenderer))).color = color;
		}
	}
}
