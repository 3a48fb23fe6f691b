using Xamarin.Essentials;
using System;

namespace Syletix.Claims.Droid.Support
{
    public class Utils
    {
        /// <summary>
        /// Converts dp to pixels; +0.5 rounds, e.g. 10 dp at density 2.625 gives 26.75, which
        /// becomes 26.
        /// </summary>
        public static int ConvertDpToPx(int value)
        {
            var displayMetrics = Platform.AppContext.Resources.DisplayMetrics;
            float scaleValue = displayMetrics.Density;
            return (int)((value * scaleValue) + 0.5f);
        }
    }
}
