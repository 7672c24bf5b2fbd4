/*
 * Wraps a uint identifier for scene nodes, reserving uint.MaxValue as the invalid marker that the
 * default constructor uses. Equality compares values and treats two nulls as equal, and Equals and
 * GetHashCode follow the same value, so UIDs can serve as dictionary or set keys. The ordering
 * operators compare the raw values directly.
 */
using System;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	[Serializable]
	public class SceneNodeUID
	{
		public SceneNodeUID() { Value = invalidUID().Value; } // Initialise with invalid value

		public SceneNodeUID(uint v_) { Value = v_; }

		public static SceneNodeUID invalidUID()
		{
			return new SceneNodeUID(uint.MaxValue);
		}
		
		public uint Value
		{
			get; private set;
		}

		public bool valid()
		{
			return this.Value != uint.MaxValue;
		}

		/// <summary>
		/// Equal values are equal; null equals only null.
		/// </summary>
		public static bool operator==(SceneNodeUID a, SceneNodeUID b)
		{
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return ReferenceEquals(a, b);
			return a.Value == b.Value;
		}

		public static bool operator!=(SceneNodeUID a, SceneNodeUID b)
		{
			return !(a == b);
		}

		public static bool operator<(SceneNodeUID a, SceneNodeUID b)
		{
			return (a.Value < b.Value);
		}

		public static bool operator>(SceneNodeUID a, SceneNodeUID b)
		{
			return (a.Value > b.Value);
		}

		public static bool operator>=(SceneNodeUID a, SceneNodeUID b)
		{
			return (a.Value >= b.Value);
		}

		public static bool operator<=(SceneNodeUID a, SceneNodeUID b)
		{
			return (a.Value <= b.Value);
		}

		public override string ToString()
		{
			return Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public override int GetHashCode()
		{
			// Values above int.MaxValue wrap to negative hashes in an unchecked context; for
			// example, uint.MaxValue hashes to -1. Equal values still hash equally.
			return (int)(this.Value);
		}

		/// <summary>
		/// Null and objects of other types are not equal to a UID.
		/// </summary>
		public override bool Equals(System.Object obj)
		{
			// A non-UID argument becomes null through the as-cast, so it compares unequal to this
			// instance.
			return this == (obj as SceneNodeUID);
		}
	}
}
