/*
 * Turns a sprite object into a touch button: each frame it checks whether the first touch lands on
 * this object's 2D collider and acts on the object's name when the touch begins, then swaps the
 * down and up sprites as the touch begins and ends. holdEvent clears the high score, and
 * HoldIndicator.endResult calls it from a child object.
 */
namespace UntitledProject{
	using UnityEngine;
	using System;

	[Serializable]
	public class Button : MonoBehaviour {
		public	Sprite down;
		public	Sprite up;
		public	Animator holdAnim;
		public	void Start() {
		
		}

		public	void Update() {

			// Escape only shows the pressed sprite here; the scene change for btn_back happens on
			// touch.
			if (this.name == "btn_back" && Input.GetKeyDown(KeyCode.Escape)) {
				((SpriteRenderer) this.GetComponent(typeof(SpriteRenderer))).sprite = down;
			}

			if (Input.touchCount > 0) {
				Vector3 fingerPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				Vector2 pointPos = new Vector2(fingerPos.x, fingerPos.y);
				
				Collider2D[] hitColliders = Physics2D.OverlapPointAll(pointPos);
				foreach (Collider2D collider in hitColliders) {
					if (collider.gameObject == this.gameObject) {
						if (Input.GetTouch(0).phase == TouchPhase.Began) {
							
							if (this.name == "btn_resetHighScore") {
								// The hold animation starts only if the shown high score parses to
								// more than zero; int.Parse throws on non-integer text.
								holdAnim.SetBool("start", int.Parse(GameObject.Find("HighScore").guiText.text) > 0);
							}
							if (this.name == "btn_globalHighScore") {
								Application.LoadLevel("highscore");
							}
							if (this.name == "btn_back") {
								Application.LoadLevel("game");
							}
							if (this.name == "btn_refresh") {
								((MyScoreBoard) GameObject.Find("_HighScore Master").GetComponent(typeof(MyScoreBoard) )).refresh();
							}
							if (this.name=="btn_HSSwitch")
								MyScoreBoard.isGlobalHS=!MyScoreBoard.isGlobalHS;
							if (this.name == "btn_submitScore") {
								((MyScoreBoard) GameObject.Find("_HighScore Master").GetComponent(typeof(MyScoreBoard) )).submitScore();
							}
							
							((SpriteRenderer) this.GetComponent(typeof(SpriteRenderer))).sprite = down;
						}
						else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
							
							if (this.name == "btn_resetHighScore") {
								holdAnim.SetBool("start", false);
							}
							
							((SpriteRenderer) this.GetComponent(typeof(SpriteRenderer))).sprite = up;
						}
					}
				}
			}

			// This runs every frame, touch or not, so the switch sprite always follows isGlobalHS:
			// up for global, down otherwise.
			if(this.name=="btn_HSSwitch")
				if (MyScoreBoard.isGlobalHS)
					((SpriteRenderer) this.GetComponent(typeof(SpriteRenderer))).sprite = up;
				else 
					((SpriteRenderer) this.GetComponent(typeof(SpriteRenderer))).sprite = down;
		}

		public void holdEvent() {
			if (this.name == "btn_resetHighScore") {
				GameMaster.highscore=0;
				this.holdAnim.SetBool("start", false);
				PlayerPrefs.SetInt("isHighScoreSubmitted", 0);
			}
		}
	}
}
