namespace UntitledProject{
	using UnityEngine;
	using System;

	[Serializable]
	public class Music : MonoBehaviour {
		public	AudioSource start;
		public	AudioSource loop;
		public	Animator anim;
		public	void Start() {
		}

		public	void Update() {
			// Change pitch according to game speed
			// Pitch is 1 + (ratio - 1) / 4, so speed ratio 1 gives pitch 1, ratio 2 gives 1.25 and
			// ratio 3 gives 1.5.
			float pitch = (GameMaster.gameSpeed/GameMaster.gameSpeed_start)/4f-1/4f+1;
			this.loop.pitch = pitch;
			this.start.pitch = pitch;
			
			// Change animation according to game over
			if (GameMaster.gameOver)
				this.anim.SetInteger("State", 0);
			else
				this.anim.SetInteger("State", 1);
		
		}

		public	void PlayStartMusic() {
			// Neither track starts while the other is playing.
			if (!this.loop.isPlaying && !this.start.isPlaying)
				this.start.Play();
		}

		public	void PlayLoopMusic() {
			if (!this.start.isPlaying && !this.loop.isPlaying)
				this.loop.Play();
		}
	}
}
