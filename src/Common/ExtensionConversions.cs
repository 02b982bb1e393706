/*
 * Extension methods convert lengths between feet and metres for single floats, doubles and arrays
 * of each. The array forms return new arrays and leave the input unchanged.
 */
namespace MessageManagerDataSource.Common
{
    public static class ExtensionConversions
    {
        // http://www.metric-conversions.org/length/meters-to-feet.htm
        // 0.3048 metres = 1 Foot
        // 1 Metre = 3.28084 Feet
        private const float FeetToMeters = 0.3048f;
        /// <summary>
        /// The two factors are not exact inverses: 0.3048 * 3.28084 is about 1.000000032, so a
        /// round trip slightly enlarges the value even before float rounding.
        /// </summary>
        private const float MetersToFeet = 3.28084f;

        public static float ToMeter(this float f)
        {
            return f * FeetToMeters;
        }

        public static float ToFeet(this float f)
        {
            return f * MetersToFeet;
        }

        /// <summary>
        /// The float constant is widened to double, so the factor carries float precision rather
        /// than exactly 0.3048.
        /// </summary>
        public static double ToMeter(this double f)
        {
            return f * FeetToMeters;
        }

        /// <summary>
        /// As with ToMeter, the factor is the float constant widened to double.
        /// </summary>
        public static double ToFeet(this double f)
        {
            return f * MetersToFeet;
        }

        public static float[] ToMeter(this float[] f)
        {
            // Clone only sizes the result, and every element is then overwritten. Example: {1, 10}
            // feet gives about {0.3048, 3.048} metres.
            float[] result = (float[])f.Clone();
            for (int iterate = 0; iterate < f.Length; iterate++)
                result[iterate] = ExtensionConversions.ToMeter(f[iterate]);

            return result;
        }

        public static float[] ToFeet(this float[] f)
        {
            float[] result = (float[])f.Clone();
            for (int iterate = 0; iterate < result.Length; iterate++)
                result[iterate] = ExtensionConversions.ToFeet(f[iterate]);

            return result;
        }

        public static double[] ToMeter(this double[] f)
        {
            double[] result = (double[])f.Clone();
            for (int iterate = 0; iterate < result.Length; iterate++)
                result[iterate] = ExtensionConversions.ToMeter(f[iterate]);
            return result;
        }

        public static double[] ToFeet(this double[] f)
        {
            double[] result = (double[])f.Clone();
            for (int iterate = 0; iterate < result.Length; iterate++)
                result[iterate] = ExtensionConversions.ToFeet(f[iterate]);
            return result;
        }
    }
}
