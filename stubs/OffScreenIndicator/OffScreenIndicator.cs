// Stand-in for Greyman's OffScreenIndicator (screen-edge arrows, drawing not rebuilt): it keeps the
// set of targets shown and prints each change. Not Greyman's code.
using System.Collections.Generic;
using UnityEngine;

namespace Greyman
{
	public class OffScreenIndicator : MonoBehaviour
	{
		public readonly HashSet<Transform> targets = new HashSet<Transform>();

		public void AddIndicator(Transform target, int indicatorID)
		{
			if (targets.Add(target)) Debug.Log("Indicator added: " + target.name);
		}

		public void RemoveIndicator(Transform target)
		{
			if (targets.Remove(target)) Debug.Log("Indicator removed: " + target.name);
		}
	}
}
