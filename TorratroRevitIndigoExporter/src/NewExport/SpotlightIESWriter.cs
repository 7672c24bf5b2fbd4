using System;
using System.IO;
using System.Text;
using Torratro.Revit.IndigoExporter.IndigoMath;
using Torratro.Revit.IndigoExporter.Utils;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	class SpotlightIESWriter
	{
		/// <summary>
		/// Writes a simple IES file for a spot light to the given directory.
		/// Returns the file name of the IES file.
		/// </summary>
		public static string WriteSpotlightIES(double hotspot_angle, double falloff_angle, int ies_idx, string path)
		{
			// The fixed seed makes the 1% jitter identical on every export, so repeated exports
			// produce the same file.
			Random rng = new Random(1337); // for repeatablity

			// The following are 64 fixed candela measures that cover the range [0, 90] in even increments of 1.40625 degs.
			int numberOfVerticalAngles = 64;
			double[] verticalAngles = new double[numberOfVerticalAngles];
			var candelaValues = new double[numberOfVerticalAngles];

			// Incoming angles are full cone angles. Halving gives the angle from the axis, so a
			// 40° hotspot covers 0–20°.
			hotspot_angle = hotspot_angle * 0.5; // half the angle so it goes from 0 to max instead of -max to max
			falloff_angle = falloff_angle * 0.5; // half the angle so it goes from 0 to max instead of -max to max
			// Clamping ensures the falloff band never has a negative width. When the two are
			// equal, the middle branch is never reached, so there is no divide by zero.
			if (falloff_angle < hotspot_angle) falloff_angle = hotspot_angle;

			// 90 / 64 = 1.40625. Entries run from 0 to 88.59375 degrees, and the last entry is
			// then forced to 90.
			double angle_per_entry = 1.40625;
			
			for (int currentPolarAngle = 0; currentPolarAngle < numberOfVerticalAngles; currentPolarAngle++)
			{
				double angle = currentPolarAngle * angle_per_entry;

				// Inside the hotspot the intensity runs linearly from 1000 to 600 cd. Across the
				// falloff band it runs from 600 to 100 cd. Beyond the falloff it stays at a flat
				// 100 cd.
				if (angle < hotspot_angle)
				{
					double t = (angle - 0) / (hotspot_angle - 0); // I.e. a in [0, hotspot], b in [hotspot, falloff]
					candelaValues[currentPolarAngle] = MathUtil.Lerp(1000.0, 600, t);
					double noise_scale = 0.01 * candelaValues[currentPolarAngle];
					candelaValues[currentPolarAngle] += rng.NextDouble() * noise_scale - noise_scale * 0.5;
				}
				else if (angle < falloff_angle)
				{
					double t = (angle - hotspot_angle) / (falloff_angle - hotspot_angle); // I.e. a in [0, hotspot], b in [hotspot, falloff]
					candelaValues[currentPolarAngle] = MathUtil.Lerp(600.0, 100.0, t);
					double noise_scale = 0.01 * candelaValues[currentPolarAngle];
					candelaValues[currentPolarAngle] += rng.NextDouble() * noise_scale - noise_scale * 0.5;
				}
				else
				{
					candelaValues[currentPolarAngle] = 100;
				}

				verticalAngles[currentPolarAngle] = angle;
			}
			// This overrides the last entry's angle but not its candela value, which was computed
			// for 88.59375°.
			verticalAngles[numberOfVerticalAngles - 1] = 90.0;

			/* field descriptions
			 * 1)  Keyword
			 * 2)  Revision (optional)
			 * 3)  [MANUFAC] Manufacturer
			 * 4)  [LUMCAT] Luminaire catalog number
			 * 5)  [LUMINAIRE] Luminaire description
			 * 6)  [OTHER] Other
			 * 7)  Test identification
			 * 8)  Test lab
			 * 9)  Test date
			 * 10) [MAINTAINER] Maintainer (name of entity responsible for this file)
			 * 11) [TESTLAMP_CONFIG] Test lamp configuration [DESCRIPTION] followed by description text
			 * 12) Number of lamps, lumens per lamp. Absolute photometry if lumens per lamp is negative,
			 *     coefficient of utilization (CU) scaling of photometric distribution if lumens per lamp is positive.
			 * 13) Candela multiplier, number of horizontal angles (for each vertical angle), number of vertical angles,
			 *     photometric type. Either vertical or horizontal angle
            
			 * 14) half_tape_w / 2, "always 0" (optional)
			 * 15) Array of vertical angles
			 * 16) Array of horizontal angles (number of horizontal angles * number of vertical angle) total entries
			 *     for horizontal angle i, there should be (number of vertical angles) entries indicating candela measures.
             
			 * 17) Candela measures
             
			 * Terminate the entry with the keyword [ENDDATA]
			 */

			string filename = "ies_" + ies_idx + ".ies";
			// The file is overwritten each time. The writer is not in a using block, so an
			// exception while writing leaves the file open.
			var ies = new StreamWriter(path + "\\" + filename, false, Encoding.ASCII);
			ies.WriteLine("IESNA91");
			ies.WriteLine("[TEST] ies from spotlight with hotspot angle of " + hotspot_angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + " and falloff angle of " + falloff_angle.ToString(System.Globalization.CultureInfo.InvariantCulture));
			ies.WriteLine("[MANUFAC] Indigo Renderer for Revit");
			ies.WriteLine("TILT=NONE");
			ies.WriteLine("1"); // 13) number of lamps (1 to 99), lumens per lamp (lm per unit of power multiplier), candela multiplier, number of vertical angles (for each horizontal angle), number of horizontal angles
			// A value of -1 lumens per lamp selects absolute photometry, so the candela values are
			// used as written.
			ies.WriteLine("-1");
			ies.WriteLine("1");
			ies.WriteLine(numberOfVerticalAngles.ToString(System.Globalization.CultureInfo.InvariantCulture));
			ies.WriteLine("1");
			ies.WriteLine("1");
			ies.WriteLine("2");
			ies.WriteLine("0.0 0.0 0.0"); // 14) ballast factor
			ies.WriteLine("1.0 1.0 0.0"); // 15) ballast lamp photometric factor
			foreach (var angle in verticalAngles) ies.Write(angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ");
			ies.WriteLine();
			// A single horizontal angle of 0 makes the distribution the same all around the axis.
			ies.WriteLine("0.0");
			foreach (var angle in candelaValues)  ies.Write(angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ");
			ies.WriteLine();
			ies.Close();

			return filename;
		}
	}
}
