/*
 * Shows an alarm form as an alert dialog whose labels are localized and whose four fields show the
 * view model's Number, User, Characteristic and Phone. OnCreateDialog inflates the layout into the
 * view field and builds the dialog. OnCreateView, which the dialog fragment lifecycle calls
 * afterwards, binds that same view and returns it. Ok runs SaveCommand and Cancel runs Close.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Syletix.Claims.Droid.Views.Operational.WorkRequest
{
    [MvxDialogFragmentPresentation]
    public class WorkRequestAlarmView : MvxDialogFragment<WorkRequestAlarmViewModel>
    {
        /// <summary>
        /// Set only in OnCreateDialog; OnCreateView reads it, so it relies on that method having
        /// run first.
        /// </summary>
        private View view;
        private Dialog dialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var set = this.CreateBindingSet<WorkRequestAlarmView, WorkRequestAlarmViewModel>();
            // Each label binds TextSource through the Language converter with a key, so its text
            // is the translation of that key.
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestAlarmView_title)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "Alarm");
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestNotifyAlarmView_userNumberLabel)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "UserNumber");
            // The field texts bind straight to view-model properties with no conversion.
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestNotifyAlarmView_userNumberEditText)).For(x => x.Text).To(vm => vm.Number);
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestNotifyAlarmView_userLabel)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "AlarmNameAndLastname");
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestNotifyAlarmView_userEditText)).For(x => x.Text).To(vm => vm.User);
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestNotifyAlarmView_characteristicLabel)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "AlarmCharacteristic");
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestNotifyAlarmView_characteristicEditText)).For(x => x.Text).To(vm => vm.Characteristic);
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestNotifyAlarmView_phoneLabel)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "AlarmPhoneNumber");
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestNotifyAlarmView_phoneNumberEditText)).For(x => x.Text).To(vm => vm.Phone);
            set.Bind(view.FindViewById<Button>(Resource.Id.workRequestNotifyAlarmView_acceptButton)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "Ok");
            set.Bind(view.FindViewById<Button>(Resource.Id.workRequestNotifyAlarmView_acceptButton)).For("Click").To(vm => vm.SaveCommand);
            set.Bind(view.FindViewById<Button>(Resource.Id.workRequestNotifyAlarmView_cancelButton)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "Cancel");
            set.Bind(view.FindViewById<Button>(Resource.Id.workRequestNotifyAlarmView_cancelButton)).For("Click").To(vm => vm.Close);
            // The bindings start updating the views only once Apply runs.
            set.Apply();
            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Setting the binding context first lets BindingInflate bind the alarm layout to this
            // view model.
            this.EnsureBindingContextIsSet();            
            view = this.BindingInflate(Resource.Layout.work_request_alarm, null);
            // No custom title is set; the heading is a TextView inside the layout, bound in
            // OnCreateView.
            dialog = new AlertDialog.Builder(Activity).SetView(view).Create();
            return dialog;
        }
    }
}
