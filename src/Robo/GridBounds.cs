/*
 * Axis-aligned box stored as min and max corners whose extents count cells inclusively, so each
 * axis spans the corner difference plus one. Rotation, translation and Lerp each build new bounds
 * from the corners. The Extend overloads grow a box to cover another box or a point, either
 * returning a new value or writing through a ref. Implicit conversions move freely to and from
 * Unity's Bounds.
 */
using BeauUtil;
using System;
using UnityEngine;

namespace Robo {
	[Serializable]
	public struct GridBounds {
		public static readonly GridBounds zero = new GridBounds(Vector3.zero, Vector3.zero);

		public Vector3 min;
		public Vector3 max;

		// Constructors

		public GridBounds(Vector3 inMin, Vector3 inMax) {
			min = inMin;
			max = inMax;
		}

		// Extent properties

		public float width {
			// Inclusive count: min.x 2 and max.x 5 give 4. Abs keeps the count positive if the
			// corners are swapped, and equal corners give 1, so zero has size (1, 1, 1).
			get { return Mathf.Abs(max.x - min.x) + 1; }
		}

		public float height {
			get { return Mathf.Abs(max.y - min.y) + 1; }
		}

		public float depth {
			get { return Mathf.Abs(max.z - min.z) + 1; }
		}

		public Vector3 size {
			get { return new Vector3(width, height, depth); }
		}

		public Vector3 center {
			// Plain midpoint of the corners, unaffected by the +1 in the extents: min 0 and max 3
			// give a center of 1.5 while width is 4.
			get { return new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, (min.z + max.z) * 0.5f); }
		}

		/// <summary>
		/// Clamps each axis on its own into the range from min to max, so it expects min not above
		/// max on any axis.
		/// </summary>
		public Vector3 Clamp(Vector3 point) {
			return new Vector3(
				Mathf.Clamp(point.x, min.x, max.x), 
				Mathf.Clamp(point.y, min.y, max.y),
				Mathf.Clamp(point.z, min.z, max.z));
		}

		// Operations

		static public GridBounds operator *(Quaternion inRot, GridBounds inBounds) {
			// Only the two corners are rotated, then re-sorted per axis. For example, a 90 degree
			// turn about y sends min (0,0,0) and max (2,0,1) to (0,0,0) and (1,0,-2). Those are
			// stored as min (0,0,-2) and max (1,0,0).
			Vector3 minVec = inRot * inBounds.min;
			Vector3 maxVec = inRot * inBounds.max;
			return new GridBounds(new Vector3(
				Mathf.Min(minVec.x, maxVec.x),
				Mathf.Min(minVec.y, maxVec.y),
				Mathf.Min(minVec.z, maxVec.z)),
				new Vector3(
				Mathf.Max(minVec.x, maxVec.x),
				Mathf.Max(minVec.y, maxVec.y),
				Mathf.Max(minVec.z, maxVec.z)));

		}

		/// <summary>
		/// Moves both corners by the same offset, so the size is unchanged.
		/// </summary>
		static public GridBounds operator +(GridBounds inBounds, Vector3 inVec) {
			return new GridBounds(inBounds.min + inVec, inBounds.max + inVec);
		}

		static public GridBounds operator -(GridBounds inBounds, Vector3 inVec) {
			return new GridBounds(inBounds.min - inVec, inBounds.max - inVec);
		}

		/// <summary>
		/// Interpolates each corner on its own. Vector3.Lerp clamps t to 0..1.
		/// </summary>
		static public GridBounds Lerp(GridBounds a, GridBounds b, float t) {
			return new GridBounds(
				Vector3.Lerp(a.min, b.min, t),
				Vector3.Lerp(a.max, b.max, t));
		}

		/// <summary>
		/// Returns the smallest box holding both, taking the per-axis min of the mins and max of
		/// the maxes. This struct is left unchanged.
		/// </summary>
		public GridBounds Extend(GridBounds inOther) {
			Vector3 minVec = new Vector3(
				Mathf.Min(min.x, inOther.min.x),
				Mathf.Min(min.y, inOther.min.y),
				Mathf.Min(min.z, inOther.min.z));
			Vector3 maxVec = new Vector3(
				Mathf.Max(max.x, inOther.max.x),
				Mathf.Max(max.y, inOther.max.y),
				Mathf.Max(max.z, inOther.max.z));
			return new GridBounds(minVec, maxVec);
		}

		/// <summary>
		/// Writes the union into ioBounds in place. The refs avoid copying either struct.
		/// </summary>
		static public void Extend(ref GridBounds ioBounds, ref GridBounds inOther) {
			ioBounds.min = new Vector3(
				Mathf.Min(ioBounds.min.x, inOther.min.x),
				Mathf.Min(ioBounds.min.y, inOther.min.y),
				Mathf.Min(ioBounds.min.z, inOther.min.z));
			ioBounds.max = new Vector3(
				Mathf.Max(ioBounds.max.x, inOther.max.x),
				Mathf.Max(ioBounds.max.y, inOther.max.y),
				Mathf.Max(ioBounds.max.z, inOther.max.z));
		}

		static public void Extend(ref GridBounds ioBounds, ref Vector3 inOther) {
			ioBounds.min = new Vector3(
				Mathf.Min(ioBounds.min.x, inOther.x),
				Mathf.Min(ioBounds.min.y, inOther.y),
				Mathf.Min(ioBounds.min.z, inOther.z));
			ioBounds.max = new Vector3(
				Mathf.Max(ioBounds.max.x, inOther.x),
				Mathf.Max(ioBounds.max.y, inOther.y),
				Mathf.Max(ioBounds.max.z, inOther.z));
		}

		public GridBounds Extend(Vector3 inOther) {
			Vector3 minVec = new Vector3(
				Mathf.Min(min.x, inOther.x),
				Mathf.Min(min.y, inOther.y),
				Mathf.Min(min.z, inOther.z));
			Vector3 maxVec = new Vector3(
				Mathf.Max(max.x, inOther.x),
				Mathf.Max(max.y, inOther.y),
				Mathf.Max(max.z, inOther.z));
			return new GridBounds(minVec, maxVec);
		}

		public override string ToString() {
			return string.Format("[{0}, {1}]", min, max);
		}

		#region Conversions

		// Bounds

		static public implicit operator GridBounds(Bounds inB) {
			return new GridBounds(inB.min, inB.max);
		}

		/// <summary>
		/// Bounds.SetMinMax makes the Unity size max minus min, so it does not carry the inclusive
		/// +1 used by width, height and depth.
		/// </summary>
		static public implicit operator Bounds(GridBounds inB) {
			Bounds b = new Bounds();
			b.SetMinMax(inB.min, inB.max);
			return b;
		}

		#endregion // Conversions
	}
}
