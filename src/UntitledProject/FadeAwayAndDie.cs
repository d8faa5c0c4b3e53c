/*
 * Fades this object's TextMesh out once fadeOff milliseconds have passed since Start, then
 * destroys the object.
 */
namespace UntitledProject{
	using UnityEngine;
	using System;

	[Serializable]
	public class FadeAwayAndDie : MonoBehaviour {
		private	int time;
		public	int fadeOff;
		private	float alpha = 1;

		public	void Start() {
			this.time = (int) (Time.time*1000);
		}

		public	void Update() {
			int elapsed = (int) (Time.time*1000 - this.time);
			if (elapsed > this.fadeOff) {
				// Alpha drops by 3 per second, so the fade lasts about a third of a second.
				this.alpha -= Time.deltaTime*3;
				Color color = ((TextMesh) this.GetComponent(typeof(TextMesh))).color;
				color.a = this.alpha;
				((TextMesh) this.GetComponent(typeof(TextMesh))).color = color;
			}
			if (this.alpha < 0) {
				Destroy(this.gameObject);
			}
		}
	}
}
