/*
 * Formats numbers for display under the current culture: plain, grouped by thousands, abbreviated
 * with K or M, or with up to one or two decimals.
 */
using System.Globalization;

namespace Framework.Text
{
    public static class NumberToString
    {
        private const string N0 = "N0";
        private const string ONE_FLOATING_DIGIT = "0.#";
        private const string TWO_FLOATING_DIGIT = "0.##";
        
        public enum Format 
        {
            None, CommaSeparated, Abbreviated, OneFloatingDigit, TwoFloatingDigits
        }
        
        public static string Parse(double n, Format format)
        {
            switch (format)
            {
                case Format.CommaSeparated:
                    // N0 groups thousands and rounds away the decimals, so 1234.6 becomes 1,235 in
                    // an English culture.
                    return n.ToString(N0, CultureInfo.CurrentCulture);
                case Format.Abbreviated:
                    return AbbreviatedNumber(n);
                case Format.OneFloatingDigit:
                    // The # digit is dropped when it is zero: 2.0 gives 2 and 2.34 gives 2.3.
                    return n.ToString(ONE_FLOATING_DIGIT, CultureInfo.CurrentCulture);
                case Format.TwoFloatingDigits:
                    return n.ToString(TWO_FLOATING_DIGIT, CultureInfo.CurrentCulture);
                default:
                    return n.ToString(CultureInfo.CurrentCulture);
            }
        }
        
        public static string AbbreviatedNumber(double n)
        {
            // Negative values skip every branch and print in full, so -5000 stays -5000.
            if (n >= 1000000)
            {
                // Return number in millions
                return (n / 1000000).ToString("0.#M", CultureInfo.CurrentCulture);
            }
            // From 100000 up to a million, the thousands are floored with no decimal: 250999 gives
            // 250K, while 1500 in the branch below gives 1.5K.
            if (n >= 100000)
            {
                // Return number in hundreds of thousands
                return (System.Math.Floor(n / 1000)).ToString(CultureInfo.CurrentCulture) + "K";
                
            }
            if (n >= 1000)
            {
                // Return number in thousands
                return (n / 1000).ToString("0.#K", CultureInfo.CurrentCulture);
            }
            // Return number
            return n.ToString(CultureInfo.CurrentCulture);
        }
    }
}
