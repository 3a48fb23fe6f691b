/*
 * Shows an accordance form as an alert dialog with a custom title, a five-item star rating, a type
 * picker, a details field and Ok, Next, Back and Cancel buttons. In the dialog fragment lifecycle
 * OnCreateDialog runs first: it inflates the layouts into _view and _title and builds the dialog.
 * OnCreateView then adds the rating control to _view and binds everything to the view model.
 * Initialized, TitleText and Rating are bound view properties whose setters push view-model values
 * into the rating control and the title. Rating taps flow back through ValueChanged to
 * OnRatingChanged.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using Syletix.Claims.Droid.Support;
using Com.Syncfusion.Rating;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using System;
using Syletix.Claims.Droid.Support.TreeView;
using Syncfusion.Android.TreeView;
using Syletix.Claims.Core.Infrastructure.Services.Models.Accordance;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Syletix.Claims.Droid.Views.Operational.WorkRequest
{
    [MvxDialogFragmentPresentation]
    public class WorkRequestAccordanceView : MvxDialogFragment<WorkRequestAccordanceViewModel>
    {       
        /// <summary>
        /// Created in OnCreateView and used by the Initialized and Rating setters and by the
        /// ValueChanged handler.
        /// </summary>
        private SfRating _sfRating;
        /// <summary>
        /// Filled by OnCreateDialog and read by OnCreateView, which depends on that call having run
        /// first.
        /// </summary>
        private View _view;
        private Dialog _dialog;
        /// <summary>
        /// Custom title layout, kept so TitleText can write into its title TextView once it exists.
        /// </summary>
        private View _title;

        private bool _initialized;
        private double _rating;
        private string _titleText;

        /// <summary>
        /// When the view model reports true, the setter copies its Rating into the control and
        /// makes the control read-only whenever CanEdit is false; false only records the flag. The
        /// setter reaches _sfRating with no null check, which works because this binding is applied
        /// only after the control is created.
        /// </summary>
        public bool Initialized
        {
            get => _initialized;
            set
            {
                _initialized = value;
                if (value is true)
                {
                    _sfRating.Value = ViewModel.Rating;
                    _sfRating.ReadOnly = !ViewModel.CanEdit;                        
                }
            }
        }

        /// <summary>
        /// Keeps the bound value even before the control exists; once the control exists it shows
        /// the value, so 3.5 fills three and a half stars.
        /// </summary>
        public double Rating
        {
            get => _rating;
            set
            {
                _rating = value;
                if (_sfRating is not null)
                    _sfRating.Value = value;
            }
        }

        /// <summary>
        /// Updates the custom title's TextView if the title has been inflated; otherwise the text
        /// is only stored.
        /// </summary>
        public string TitleText
        {
            get => _titleText;
            set
            {
                _titleText = value;
                if (_title is not null)
                    _title.FindViewById<TextView>(Resource.Id.workRequestSaveView_title).Text = value;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);            
            // Half precision lets the value move in 0.5 steps across the five items, and rated
            // fill, rated stroke and unrated stroke all use the primary dark color.
            _sfRating = new SfRating(Context)
            {
                ItemCount = 5,
                Precision = Com.Syncfusion.Rating.Precision.Half,
                ItemSize = 40,
                RatingSettings = new SfRatingSettings()
                {                    
                    RatedFill = new Color(ContextCompat.GetColor(Context, Resource.Color.primaryDarkColor)),
                    RatedStroke = new Color(ContextCompat.GetColor(Context, Resource.Color.primaryDarkColor)),
                    UnRatedStroke = new Color(ContextCompat.GetColor(Context, Resource.Color.primaryDarkColor))
                }
            };
            // Adds 10 dp of space above and below, converted to pixels for the screen density,
            // before the control is appended to the form's linear layout.
            _sfRating.SetPadding(0, Utils.ConvertDpToPx(10), 0, Utils.ConvertDpToPx(10));
            _view.FindViewById<LinearLayout>(Resource.Id.workRequestSaveView_linearLayout).AddView(_sfRating);

            // Each Language conversion below looks up its key in TextSource so the label shows
            // that key's translation, and each Visibility conversion maps a view-model flag to a
            // shown or hidden view.
            var set = this.CreateBindingSet<WorkRequestAccordanceView, WorkRequestAccordanceViewModel>();

            set.Bind(this).For(v => v.Initialized).To(vm => vm.Initialized);
            set.Bind(this).For(v => v.TitleText).To(vm => vm.Title);
            set.Bind(this).For(v => v.Rating).To(vm => vm.Rating);
            
            set.Bind(_view.FindViewById<LinearLayout>(Resource.Id.workRequestSave_detailLayout)).For("Visibility").To(vm => vm.ShowAccordanceType).WithConversion("Visibility");
            // Tapping the select row runs FindAccordanceType, and the chosen item's Description
            // then appears in the type field.
            set.Bind(_view.FindViewById<RelativeLayout>(Resource.Id.workRequestSaveView_selectButton)).For("Click").To(vm => vm.FindAccordanceType);
            set.Bind(_view.FindViewById<TextView>(Resource.Id.workRequestSave_typeTextView)).To(vm => vm.TextSource).WithConversion("Language", "AccordanceType");
            set.Bind(_view.FindViewById<TextView>(Resource.Id.workRequestSave_typeEditText)).To(vm => vm.SelectedAccordance.Description);
            set.Bind(_view.FindViewById<TextView>(Resource.Id.workRequestSaveView_detailsTextView)).To(vm => vm.TextSource).WithConversion("Language", "Details");
            // Details can be edited only while CanEdit is true, which matches the rating's
            // read-only state.
            set.Bind(_view.FindViewById<EditText>(Resource.Id.workRequestSaveView_detailsEditText)).For(v => v.Enabled).To(vm => vm.CanEdit);
            set.Bind(_view.FindViewById<EditText>(Resource.Id.workRequestSaveView_detailsEditText)).For(v => v.Text).To(vm => vm.Details);            
            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestSaveView_acceptButton)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "Ok");
            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestSaveView_acceptButton)).For("Click").To(vm => vm.SaveCommand);
            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestSaveView_acceptButton)).For("Visibility").To(vm => vm.ShowSaveButton).WithConversion("Visibility");
            
            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestAccordanceView_NextButton)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "Next");
            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestAccordanceView_NextButton)).For("Click").To(vm => vm.NextCommand);
            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestAccordanceView_NextButton)).For("Visibility").To(vm => vm.ShowNextButton).WithConversion("Visibility");

            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestAccordanceView_BackButton)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "Back");
            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestAccordanceView_BackButton)).For("Click").To(vm => vm.BackCommand);
            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestAccordanceView_BackButton)).For("Visibility").To(vm => vm.ShowBackButton).WithConversion("Visibility");

            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestSaveView_cancelButton)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "Cancel");
            set.Bind(_view.FindViewById<Button>(Resource.Id.workRequestSaveView_cancelButton)).For("Click").To(vm => vm.Close);
            // User changes reach the view model through this handler, which passes the new value
            // to OnRatingChanged.
            _sfRating.ValueChanged += (object sender, ValueChangedEventArgs e) => ViewModel.OnRatingChanged(e.Value);
            // None of the bindings above update the views until Apply runs.
            set.Apply();
            return _view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The binding context must be set before BindingInflate so that the inflated layouts
            // bind to this view model.
            this.EnsureBindingContextIsSet();                        
            _view = this.BindingInflate(Resource.Layout.work_request_accordance, null);            
            _title = this.BindingInflate(Resource.Layout.custom_title_work_request_accordance, null);
            // The title is set directly here because the TitleText binding is applied only later,
            // in OnCreateView.
            _title.FindViewById<TextView>(Resource.Id.workRequestSaveView_title).Text = ViewModel.Title;
            var builder = new AlertDialog.Builder(Activity).SetCustomTitle(_title).SetView(_view);            
            _dialog = builder.Create();
            return _dialog;
        }
    }
}
