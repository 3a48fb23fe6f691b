/*
 * Account screen fragment, shown inside the main activity's content frame. When its view is
 * created it inflates the layout and pairs most rows' text with a view-model command. Each label
 * is bound to TextSource through the "Language" converter with a key, and the version text is
 * bound directly. The bindings are applied together, and then the action bar's up arrow is turned
 * on.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using AndroidX.AppCompat.App;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.ViewModels;

namespace Syletix.Claims.Droid.Views
{
    /// <summary>
    /// Hosted by the activity of MainViewModel in content_frame, and the fragment is not added to
    /// the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    public class AccountView : MvxFragment<AccountViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The layout is inflated with no parent, so the container argument is not used and the
            // base method's returned view is thrown away.
            var view = this.BindingInflate(Resource.Layout.AccountView, null);
            // The set only collects bindings; none of them takes effect until Apply is called
            // further down.
            var set = this.CreateBindingSet<AccountView, AccountViewModel>();

            #region Navigation and Localization

            // Lets this fragment take part in the options menu; the up arrow enabled below is
            // handled by the host activity's OnOptionsItemSelected, which treats it as back.
            HasOptionsMenu = true;
            Activity.Title = AppResources.AccountIcon;
            
            // Each row is bound twice: its click runs a view-model command, and its text comes
            // from a second binding.
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtSignOut)).For("Click").To(vm => vm.SignOut);
            // The converter parameter is the text key, so this row shows the localized text for
            // "SignOut" from TextSource.
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtSignOut)).To(vm => vm.TextSource)
                .WithConversion("Language", "SignOut");
            
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtGoToHelp)).For("Click").To(vm => vm.GoToHelp);
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtGoToHelp)).To(vm => vm.TextSource)
                .WithConversion("Language", "Help");
            
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtGoToSyletixWeb)).For("Click").To(vm => vm.GoToSyletixWeb);
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtGoToSyletixWeb)).To(vm => vm.TextSource)
                .WithConversion("Language", "VisitPage");

            set.Bind(view.FindViewById<TextView>(Resource.Id.txtReferences)).For("Click").To(vm => vm.ShowReferences);
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtReferences)).To(vm => vm.TextSource)
                .WithConversion("Language", "Legends");
            
            // Text and click bindings can come in either order here, because nothing is wired
            // until the whole set is applied.
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtContactUs)).To(vm => vm.TextSource)
                .WithConversion("Language", "ContactUs");
            
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtContactUs)).For("Click").To(vm => vm.ContactUs);
            
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtSearchUpdates)).To(vm => vm.TextSource)
                .WithConversion("Language", "SearchUpdates");
            
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtSearchUpdates)).For("Click").To(vm => vm.SearchUpdates);
            
            // Version has no converter, so it is shown exactly as the view model gives it.
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtVersion)).To(vm => vm.Version);
            
            set.Bind(view.FindViewById<TextView>(Resource.Id.txtDevelopedBy)).To(vm => vm.TextSource)
                .WithConversion("Language", "DevelopedBy");

            set.Bind(view.FindViewById<TextView>(Resource.Id.txtSendDiagnostic)).To(vm => vm.TextSource)
                .WithConversion("Language", "SendDiagnostic");

            set.Bind(view.FindViewById<TextView>(Resource.Id.txtSendDiagnostic)).For("Click").To(vm => vm.SendDiagnostic);

            // Wires every binding collected above; the action bar calls that follow only change
            // the host activity.
            set.Apply();
            
            ((AppCompatActivity)Activity).SupportActionBar.SetHomeButtonEnabled(true); 
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            ((AppCompatActivity)Activity).SupportActionBar.Show();

            #endregion
            
            // Returns the view from BindingInflate, the one that carries the bindings.
            return view;
        }
    }
}
