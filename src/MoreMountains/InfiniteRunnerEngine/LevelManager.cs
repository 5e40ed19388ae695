using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{	
	/// <summary>
	/// Holds the level's playable area and tells when an object has left it
	/// </summary>
	public class LevelManager : Singleton<LevelManager>
	{
		/// the playable area, set in the inspector
		public Bounds RecycleBounds;

		/// <summary>
		/// True when the object's bounds lie wholly behind the recycle bounds (left of them, the runner's back) by more than the given distance
		/// </summary>
		public virtual bool CheckRecycleCondition(Bounds objectBounds, float destroyDistanceBehindBounds)
		{
			return objectBounds.max.x + destroyDistanceBehindBounds < RecycleBounds.min.x;
		}
	}
}
