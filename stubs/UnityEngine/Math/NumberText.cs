// Helper of the math stand-ins (no Unity type): floats as Unity 4's Mono runtime prints them,
// rounded to 7 significant digits first, then halves away from zero ("1.25" -> "1.3", no "-0.0").
using System;
using System.Globalization;

namespace UnityEngine
{
	internal static class NumberText
	{
		internal static string F(float v, int decimals)
		{
			string format = "F" + decimals;
			if (float.IsNaN(v) || float.IsInfinity(v) || Math.Abs(v) >= 7.9e27f)
				return v.ToString(format, CultureInfo.InvariantCulture);
			return Math.Round((decimal)v, decimals, MidpointRounding.AwayFromZero).ToString(format, CultureInfo.InvariantCulture);
		}

		internal static string Join(int decimals, params float[] values)
		{
			string[] parts = new string[values.Length];
			for (int i = 0; i < values.Length; i++) parts[i] = F(values[i], decimals);
			return string.Join(", ", parts);
		}
	}
}
