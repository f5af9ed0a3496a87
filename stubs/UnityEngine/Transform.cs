// Stand-in for the Unity engine (UnityEngine): transforms. A world position is the parent's world
// position plus the local one; rotation and scale do not carry to children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/')) {
				found = found.children.Find(c => c.name == part);
				if (found == null) {
					return null;
				}
			}
			return found;
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
			if (worldPositionStays) {
				position = world;
			}
		}

		public void SetAsFirstSibling()
		{
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(0, this);
		}

		public void SetAsLastSibling()
		{
			parentTransform.children.Remove(this);
			parentTransform.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
	}
}
