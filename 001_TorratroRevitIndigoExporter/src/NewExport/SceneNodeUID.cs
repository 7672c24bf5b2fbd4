using System;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	/// <summary>
	/// A scene node id. uint.MaxValue marks it invalid, and it is the default for new instances.
	/// </summary>
	[Serializable]
	public class SceneNodeUID
	{
		public SceneNodeUID() { Value = invalidUID().Value; } // Initialise with invalid value

		public SceneNodeUID(uint v_) { Value = v_; }

		public static SceneNodeUID invalidUID()
		{
			SceneNodeUID uid = new SceneNodeUID(uint.MaxValue);
			return uid;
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
		/// Both equality operators dereference their operands, so comparing with null throws
		/// NullReferenceException.
		/// </summary>
		public static bool operator==(SceneNodeUID a, SceneNodeUID b)
		{
			return a.Value == b.Value;
		}

		public static bool operator!=(SceneNodeUID a, SceneNodeUID b)
		{
			return a.Value != b.Value;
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
			return (int)(this.Value);
		}

		/// <summary>
		/// The cast throws InvalidCastException for objects of other types, and a null obj throws
		/// NullReferenceException.
		/// </summary>
		public override bool Equals(System.Object obj)
		{
			return this == (SceneNodeUID)obj;
		}
	}
}
