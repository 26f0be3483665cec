// Stand-in for Unity's engine (Transform and RectTransform): a real hierarchy with local and world
// position, rotation and scale, written from the game's calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[System.NonSerialized] Transform parentTransform;
		[System.NonSerialized] internal List<Transform> children = new List<Transform> ();

		/// <summary>
		/// Has no Unity counterpart: this Transform takes over old's local position, rotation and
		/// scale, adopts old's child list (pointing each child's parent here) and replaces old in
		/// its parent's children at the same index.
		/// </summary>
		internal void Take (Transform old)
		{
			localPosition = old.localPosition;
			localRotation = old.localRotation;
			localScale = old.localScale;
			parentTransform = old.parentTransform;
			children = old.children;
			foreach (Transform child in children)
				child.parentTransform = this;
			if (parentTransform != null)
				parentTransform.children [parentTransform.children.IndexOf (old)] = this;
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void SetParent (Transform newParent) { SetParent (newParent, true); }

		// Keeps the world position, rotation and scale when worldPositionStays is true.
		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 position = this.position, scale = lossyScale;
			Quaternion rotation = this.rotation;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
			if (worldPositionStays) {
				this.rotation = rotation;
				this.position = position;
				Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3 (Divide (scale.x, parentScale.x), Divide (scale.y, parentScale.y), Divide (scale.z, parentScale.z));
			}
		}

		static float Divide (float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformPoint (Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale (localScale, point);
			return parentTransform == null ? local : parentTransform.TransformPoint (local);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint (point);
			p = Quaternion.Inverse (localRotation) * (p - localPosition);
			return new Vector3 (Divide (p.x, localScale.x), Divide (p.y, localScale.y), Divide (p.z, localScale.z));
		}

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate (Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler (eulerAngles); }
		public void Rotate (float xAngle, float yAngle, float zAngle) { Rotate (new Vector3 (xAngle, yAngle, zAngle)); }

		public void Translate (float x, float y, float z) { position += TransformDirection (new Vector3 (x, y, z)); }

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 forward = worldPosition - position;
			if (forward != Vector3.zero) rotation = Quaternion.LookRotation (forward, Vector3.up);
		}

		// A name or a path of names separated by '/', among the children.
		public Transform Find (string name)
		{
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				t = t.children.Find (c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild (string name) { return Find (name); }

		public Transform GetChild (int index) { return children [index]; }

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
	}

	// Anchors sit at the parent's centre: anchoredPosition is the local position's x and y.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2 (100f, 100f);

		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// The rect here is always centred on the local origin, as if the pivot were (0.5, 0.5); in
		/// Unity the rect starts at minus pivot times size, so another pivot would move it.
		/// </summary>
		public Rect rect { get { return new Rect (-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
	}
}
