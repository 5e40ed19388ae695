using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Attach this class to any object you want to see destroyed a few seconds after its creation
	/// </summary>
	public class TimedAutoDestroy : MonoBehaviour 
	{
		/// The time (in seconds) to wait before destroying the object
		public float TimeBeforeDestruction=2f;

		/// <summary>
		/// On Start, we trigger the destruction coroutine
		/// </summary>
		protected virtual void Start ()
		{
			// Started in Start, so the delay counts from the first frame the object is active
			// rather than from Awake.
			StartCoroutine(Destruction());
		}
	
		/// <summary>
		/// A coroutine that waits for a while and then destroys the object
		/// </summary>
		protected virtual IEnumerator Destruction()
		{
			// Scaled time, so a timeScale of 0 holds the object alive until time resumes.
			yield return new WaitForSeconds(TimeBeforeDestruction);
			// Destroys the whole GameObject, not just this component.
			Destroy (this.gameObject);
		}
	}
}
