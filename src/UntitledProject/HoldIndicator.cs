/*
 * Forwards endResult to the Button on its parent object, which runs holdEvent.
 */
namespace UntitledProject{
	using UnityEngine;
	using System;

	[Serializable]
	public class HoldIndicator : MonoBehaviour {
		public	void Start() {
		
		}

		public	void Update() {
		
		}

		public	void endResult() {
			((Button) this.transform.parent.GetComponent(typeof(Button))).holdEvent();
		}
	}
}
