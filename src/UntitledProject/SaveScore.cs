/*
 * A component with empty Start and Update, so it does nothing when attached.
 */
namespace UntitledProject{
	using UnityEngine;
	using System;

	[Serializable]
	public class SaveScore : MonoBehaviour {
		public	void Start() {
		
		}

		public	void Update() {
		
		}
	}
}
