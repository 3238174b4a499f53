/*
 * Bundles a binary product, an inverse and an identity element into one immutable value, and
 * supplies ready-made groups for int and float addition, float multiplication and Vector3
 * addition.
 */
using System;
using UnityEngine;
using static Combinators.C;
namespace Algebraic
{
	public struct Group<X> 
	{
		private Func<X, X, X> m_Product;
		private Func<X, X> m_Inverse;
		private X m_Identity;

		public Group(Func<X,X,X> product, Func<X, X> inverse, X identity) {
			this.m_Product = product;
			this.m_Inverse = inverse;
			this.m_Identity = identity;
		}

		//read only access
		public Func<X, X, X> Product => m_Product;
		public Func<X, X> Inverse => m_Inverse;
		public X Identity => m_Identity;	
	}

	public static class GroupInstances {
		public static Group<int> IntPlus => new Group<int>((a,b) => a + b, a => -a, 0);
		public static Group<float> FloatPlus => new Group<float>((a, b) => a + b, a => -a, 0.0f);
		/// <summary>
		/// Inverse is the reciprocal, so the inverse of 4 is 0.25 and 4 * 0.25 gives back the
		/// identity 1.
		/// </summary>
		public static Group<float> FloatMul => new Group<float>((a, b) => a * b, a => 1.0f / a, 1.0f);
		public static Group<Vector3> Vec3Plus => new Group<Vector3>((a,b) => a + b, a => -a, Vector3.zero);
	}
}
