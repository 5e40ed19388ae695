using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Attach this component to an object to make it rotate around.
	/// </summary>
	public class AutoRotate : MonoBehaviour 
	{
		/// the space relative to which the object will rotate
		public Space RotationSpace = Space.Self;
		/// the speed the object should rotate at 
		public Vector3 RotationSpeed = new Vector3(100,0,0);

		/// <summary>
		/// On Update we rotate our object
		/// </summary>
		protected virtual void Update()
		{
			// Scaling by deltaTime makes the speed degrees per second; the default 100 on X gives
			// about one turn every 3.6 seconds.
			transform.Rotate (RotationSpeed * Time.deltaTime, RotationSpace);
		}
	}
}
