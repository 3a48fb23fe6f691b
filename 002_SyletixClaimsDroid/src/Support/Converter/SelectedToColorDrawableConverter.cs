using Android.App;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android;
using System;
using System.Globalization;

namespace Syletix.Claims.Droid.Support.Converter
{
    /// <summary>
    /// Maps a selected flag to a background colour. An optional bool parameter picks the colour
    /// used when the item is not selected.
    /// </summary>
    public class SelectedToColorDrawableConverter : MvxValueConverter<bool, ColorDrawable>
    {
        protected override ColorDrawable Convert(bool value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // Colours are resolved against the current top activity, so this needs an activity on
            // screen when the binding runs.
            Activity activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            ColorDrawable color = null;

            // A parameter that is not a boxed bool, such as the string "true", is ignored and the
            // two-colour branch is used.
            if (parameter != null && parameter.GetType() == typeof(bool))
            {
                if (value) color = new ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.attendance_item_border)));
                else if (!((bool)parameter)) color = new ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.light_background_70)));
                else if (((bool)parameter)) color = new ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.attendance_item_background)));
            }
            else
            {
                if (value) color = new ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.attendance_item_border)));
                else color = new ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.light_background_70)));
            }

            return color;
        }
    }
}
