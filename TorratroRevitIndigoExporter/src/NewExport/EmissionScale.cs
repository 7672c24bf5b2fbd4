using Autodesk.Revit.DB;
using System;
using System.IO;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	/// <summary>
	/// Class representing an emission multiplier for an emitter material.
	/// </summary>
	class EmissionScale
	{
		public EmissionScale()
		{
			MaterialUID = new SceneNodeUID(); // Set to an invalid UID.
		}

		#region Properties
		/// <summary>
		/// The emission measure to scale.
		/// </summary>
		public enum EmissionScaleMeasures { LuminousFlux = 0, LuminousIntensity = 1, Luminance = 2, LuminousEmittance = 3 }
		public EmissionScaleMeasures Measure { get; set; }

		/// <summary>
		/// The scale value
		/// </summary>
		public double Value { get; set; }

		/// <summary>
		/// The UID of the emitter material.  Note that this must be explicitly assigned for now, i.e. the emitter material must be in use.
		/// </summary>
		public SceneNodeUID MaterialUID { get; set; }
		#endregion

		#region IXMLread/write implementation
		public void writeXMLElement(TextWriter tw, int indentations = 0)
		{
			IndigoXMLwriter.writeOpenElement(tw, "emission_scale", indentations);

			IndigoXMLwriter.writeString(tw, "material_uid", MaterialUID.ToString(), indentations + 1);

			IndigoXMLwriter.writeScalar(tw, "value", Value, indentations + 1);

			String measureType;
			// Any Measure value outside the four named members falls back to luminous_flux, so the
			// measure element is never empty.
			switch (Measure)
			{
				case EmissionScaleMeasures.LuminousFlux: measureType = "luminous_flux"; break;
				case EmissionScaleMeasures.LuminousIntensity: measureType = "luminous_intensity"; break;
				case EmissionScaleMeasures.Luminance: measureType = "luminance"; break;
				case EmissionScaleMeasures.LuminousEmittance: measureType = "luminous_emittance"; break;

				default: measureType = "luminous_flux"; break;
			}

			IndigoXMLwriter.writeString(tw, "measure", measureType, indentations + 1);

			IndigoXMLwriter.writeCloseElement(tw, "emission_scale", indentations);
		}
		#endregion
	}
}
