using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using Syletix.Claims.Droid.Support.Listener;
using System;
using static Android.Views.View;
using static Android.Views.ViewGroup;

namespace Syletix.Claims.Droid.Support.CustomView
{
    /// <summary>
    /// Builds one form row for a configured field. The caller reads values back through
    /// TextViewValueId1/TextViewValueId2 and wires touches through MainAction/SecondaryAction, each
    /// called with FieldIndex.
    /// </summary>
    public class CustomViewWrapper
    {
        public FieldType Type { get; set; }
        public string Label { get; set; }
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool Editable { get; set; }
        public int FieldIndex { get; set; }
        public string Value { get; set; }
        public bool LastView { get; set; }
        public Action<int> MainAction { get; set; }
        public Action<int> SecondaryAction { get; set; }
        public int TextViewValueId1 { get; set; }
        public int TextViewValueId2 { get; set; }

        public View View { get; set; }

        /// <summary>
        /// Instances come only from Builder, so View and the value ids are set by Build().
        /// </summary>
        private CustomViewWrapper()
        {
        }

        /// <summary>
        /// Setters may be called in any order, but SetType decides Clickable and Focusable, so a
        /// later change to Type without SetType leaves them stale.
        /// </summary>
        public class Builder
        {
            private CustomViewWrapper _customView;
            private Android.Content.Context _context;

            public Builder(Android.Content.Context context)
            {
                this._context = context;
                _customView = new CustomViewWrapper();
            }

            public Builder SetType(FieldType type)
            {
                _customView.Type = type;
                // LABEL_VALUE and BOOLEAN rows take input through their own EditText or radio
                // buttons, so the row container itself is not made clickable or focusable.
                _customView.Clickable = type != FieldType.LABEL_VALUE && type != FieldType.BOOLEAN ? true : false;
                _customView.Focusable = type != FieldType.LABEL_VALUE && type != FieldType.BOOLEAN ? true : false;

                return this;
            }

            public Builder SetLabel(string label)
            {
                _customView.Label = label;
                return this;
            }

            public Builder SetEditable(bool editable)
            {
                _customView.Editable = editable;
                return this;
            }

            public Builder SetFieldIndex(int index)
            {
                _customView.FieldIndex = index;
                return this;
            }

            public Builder SetValue(string value)
            {
                _customView.Value = value;
                return this;
            }

            public Builder SetLastView(bool lastView)
            {
                _customView.LastView = lastView;
                return this;
            }

            public Builder SetMainAction(Action<int> action)
            {
                _customView.MainAction = action;
                return this;
            }

            public Builder SetSecondaryAction(Action<int> action)
            {
                _customView.SecondaryAction = action;
                return this;
            }

            /// <summary>
            /// Produces one of three shapes: an icon row (plus a second time row for DATETIME), a
            /// LABEL_VALUE text box, or a BOOLEAN yes/no pair. Every row type except DATETIME sets
            /// TextViewValueId2 to nothing, so it stays 0.
            /// </summary>
            public CustomViewWrapper Build()
            {
                var layout = new LinearLayout(_context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                    Orientation = Orientation.Vertical
                };

                if(_customView.Type != FieldType.LABEL_VALUE && _customView.Type != FieldType.BOOLEAN)
                {
                    #region layout 

                    // Types with no case below, such as plain text, keep the info icon.
                    // drawableText1Id is only used for the second DATETIME row.
                    var imgId = "ico_info_square";
                    var drawableText1Id = "ico_info_square";

                    switch (_customView.Type)
                    {
                        case FieldType.DECIMAL:
                        case FieldType.INTEGER:
                            imgId = "ico_hashtag";
                            break;
                        case FieldType.DATE:
                            imgId = "ico_calendar";
                            break;
                        case FieldType.DATETIME:
                            imgId = "ico_calendar";
                            drawableText1Id = "ico_clock";
                            break;
                        case FieldType.LIST:
                        case FieldType.MULTILIST:
                            imgId = "ico_bulleted_list";
                            break;
                    }

                    // ConvertDpToPx turns design sizes into pixels, so the 30 by 30 icon keeps the
                    // same physical size on every screen density.
                    var imageLayoutParams = new RelativeLayout.LayoutParams(
                        Utils.ConvertDpToPx(30),
                        Utils.ConvertDpToPx(30))
                    {
                        TopMargin = Utils.ConvertDpToPx(15),
                        RightMargin = Utils.ConvertDpToPx(10)
                    };
                    imageLayoutParams.AddRule(LayoutRules.AlignParentLeft);

                    var image = new ImageView(_context)
                    {
                        Id = GenerateViewId(),
                        LayoutParameters = imageLayoutParams
                    };
                    image.ImageTintList = Android.Content.Res.ColorStateList.ValueOf(new Color(ContextCompat.GetColor(_context, Resource.Color.com_mvvmcross_plugin_color_green_primary)));
                    // Drawables are looked up by name at run time. A name with no matching
                    // resource gives identifier 0 and no image.
                    image.SetImageDrawable(ResourcesCompat.GetDrawable(_context.Resources, _context.Resources.GetIdentifier(imgId, "drawable", _context.PackageName), null));

                    var labelValueLayoutParams = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                    labelValueLayoutParams.AddRule(LayoutRules.AlignParentRight);
                    // RightOf needs the image's generated id, so the image id must be set before
                    // this rule is added.
                    labelValueLayoutParams.AddRule(LayoutRules.RightOf, image.Id);

                    var labelValueLayout = new LinearLayout(_context)
                    {
                        Orientation = Orientation.Vertical,
                        LayoutParameters = labelValueLayoutParams
                    };

                    var textView1 = new TextView(_context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(
                            LayoutParams.MatchParent,
                            LayoutParams.WrapContent)
                        {
                            TopMargin = Utils.ConvertDpToPx(7)
                        },
                        TextSize = 16,
                        Typeface = ResourcesCompat.GetFont(_context, Resource.Font.Lato_Bold),
                        Text = _customView.Label
                    };
                    textView1.SetPadding(0, 0, 0, Utils.ConvertDpToPx(4));

                    TextView textView2;
                    if (_customView.Type == FieldType.INTEGER || _customView.Type == FieldType.DECIMAL)
                    {
                        // Numbers are typed in place, so INTEGER and DECIMAL get an EditText with
                        // a numeric keyboard instead of a tap-to-pick text view.
                        textView2 = new EditText(_context);
                        textView2.InputType = _customView.Type == FieldType.INTEGER ? Android.Text.InputTypes.ClassNumber : Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
                        textView2.SetPadding(0, 0, 0, Utils.ConvertDpToPx(10));
                    }
                    else
                    {
                        textView2 = new TextView(_context);
                    }

                    textView2.Id = GenerateViewId();
                    textView2.LayoutParameters = new LinearLayout.LayoutParams(
                        LayoutParams.MatchParent,
                        LayoutParams.WrapContent);
                    textView2.TextSize = 15;
                    textView2.Typeface = ResourcesCompat.GetFont(_context, Resource.Font.Lato);

                    labelValueLayout.AddView(textView1);
                    labelValueLayout.AddView(textView2);
                    // The caller finds and fills the value view through this id. Generated ids are
                    // unique only within this process.
                    _customView.TextViewValueId1 = textView2.Id;

                    var relativeLayout1 = new RelativeLayout(_context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(
                            LayoutParams.MatchParent,
                            Utils.ConvertDpToPx(60)),
                        Clickable = _customView.Clickable,
                        Focusable = _customView.Focusable
                    };

                    relativeLayout1.SetBackgroundResource(_context.Resources.GetIdentifier("ripple", "drawable", _context.PackageName));

                    // Numeric rows are edited in place, so they get no click handler. Other rows
                    // call MainAction only when editable, and a null MainAction would throw when
                    // tapped.
                    if(_customView.Type != FieldType.INTEGER && _customView.Type != FieldType.DECIMAL && _customView.Editable)
                        relativeLayout1.SetOnClickListener(new ClickListener(() =>
                        {
                            _customView.MainAction(_customView.FieldIndex);
                        }));
                    relativeLayout1.AddView(image);
                    relativeLayout1.AddView(labelValueLayout);

                    // A DATETIME row draws its separator under the second (time) row instead, so
                    // the date and time rows read as one field.
                    if (_customView.Type != FieldType.DATETIME)
                    {
                        if (!_customView.LastView)
                        {
                            var line = new View(_context)
                            {
                                LayoutParameters = new RelativeLayout.LayoutParams(
                                LayoutParams.MatchParent,
                                LayoutParams.WrapContent),
                            };
                            line.SetBackgroundResource(_context.Resources.GetIdentifier("border_bottom", "drawable", _context.PackageName));

                            relativeLayout1.AddView(line);
                        }
                    }

                    layout.AddView(relativeLayout1);

                    // DATETIME adds a second 46dp row with a clock icon, whose value id is stored
                    // in TextViewValueId2 and whose tap calls SecondaryAction.
                    if (_customView.Type == FieldType.DATETIME)
                    {
                        var image2LayoutParams = new RelativeLayout.LayoutParams(
                            Utils.ConvertDpToPx(30),
                            Utils.ConvertDpToPx(30))
                        {
                            TopMargin = Utils.ConvertDpToPx(8),
                            RightMargin = Utils.ConvertDpToPx(10)
                        };
                        image2LayoutParams.AddRule(LayoutRules.AlignParentLeft);

                        var image2 = new ImageView(_context)
                        {
                            Id = GenerateViewId(),
                            LayoutParameters = image2LayoutParams
                        };
                        image2.ImageTintList = Android.Content.Res.ColorStateList.ValueOf(new Color(ContextCompat.GetColor(_context, Resource.Color.com_mvvmcross_plugin_color_green_primary)));
                        image2.SetImageDrawable(ResourcesCompat.GetDrawable(_context.Resources, _context.Resources.GetIdentifier(drawableText1Id, "drawable", _context.PackageName), null));

                        var labelValueLayout2Params = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
                        labelValueLayout2Params.AddRule(LayoutRules.AlignParentRight);
                        labelValueLayout2Params.AddRule(LayoutRules.RightOf, image2.Id);

                        var labelValueLayout2 = new LinearLayout(_context)
                        {
                            Orientation = Orientation.Vertical,
                            LayoutParameters = labelValueLayout2Params
                        };

                        labelValueLayout2.SetGravity(GravityFlags.CenterVertical);

                        var textView3 = new TextView(_context)
                        {
                            Id = GenerateViewId(),
                            LayoutParameters = new LinearLayout.LayoutParams(
                                LayoutParams.MatchParent,
                                LayoutParams.WrapContent),
                            TextSize = 15,
                            Typeface = ResourcesCompat.GetFont(_context, Resource.Font.Lato),
                        };
                        _customView.TextViewValueId2 = textView3.Id;

                        labelValueLayout2.AddView(textView3);

                        var relativeLayout2 = new RelativeLayout(_context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(
                            LayoutParams.MatchParent,
                            Utils.ConvertDpToPx(46)),
                            Clickable = _customView.Clickable,
                            Focusable = _customView.Focusable
                        };

                        relativeLayout2.SetBackgroundResource(_context.Resources.GetIdentifier("ripple", "drawable", _context.PackageName));

                        if (_customView.Editable)
                            relativeLayout2.SetOnClickListener(new ClickListener(() =>
                            {
                                _customView.SecondaryAction(_customView.FieldIndex);
                            }));
                        relativeLayout2.AddView(image2);
                        relativeLayout2.AddView(labelValueLayout2);

                        if (!_customView.LastView)
                        {
                            var line = new View(_context)
                            {
                                LayoutParameters = new RelativeLayout.LayoutParams(
                                LayoutParams.MatchParent,
                                LayoutParams.WrapContent),
                            };
                            line.SetBackgroundResource(_context.Resources.GetIdentifier("border_bottom", "drawable", _context.PackageName));

                            relativeLayout2.AddView(line);
                        }

                        layout.AddView(relativeLayout2);
                    }
                    #endregion
                }
                else
                {
                    #region boolean layout 

                    // LABEL_VALUE and BOOLEAN share this header: a bold green caps label over a
                    // bottom border.
                    var labelLayout = new LinearLayout(_context)
                    {
                        Orientation = Orientation.Vertical,
                        LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
                        {
                            TopMargin = Utils.ConvertDpToPx(20)
                        }
                    };

                    labelLayout.SetBackgroundResource(_context.Resources.GetIdentifier("border_bottom", "drawable", _context.PackageName));

                    var label = new TextView(_context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(
                            Android.Views.ViewGroup.LayoutParams.MatchParent,
                            Android.Views.ViewGroup.LayoutParams.WrapContent)
                        {
                            BottomMargin = Utils.ConvertDpToPx(6),
                            LeftMargin = Utils.ConvertDpToPx(20)
                        },
                        TextSize = 16,
                        Typeface = ResourcesCompat.GetFont(_context, Resource.Font.Lato_Bold),
                        Text = _customView.Label,
                    };
                    label.SetAllCaps(true);
                    label.SetTextColor(ResourcesCompat.GetColorStateList(_context.Resources, Resource.Color.com_mvvmcross_plugin_color_green_light, null));
                    labelLayout.AddView(label);

                    layout.AddView(labelLayout);

                    if (_customView.Type == FieldType.LABEL_VALUE)
                    {
                        var text = new EditText(_context)
                        {
                            Id = GenerateViewId(),
                            LayoutParameters = new LinearLayout.LayoutParams(
                            LayoutParams.MatchParent,
                            LayoutParams.WrapContent)
                            {
                                LeftMargin = Utils.ConvertDpToPx(16)
                            },
                            TextSize = 15,
                            Typeface = ResourcesCompat.GetFont(_context, Resource.Font.Lato),
                            InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagMultiLine
                        };
                        _customView.TextViewValueId1 = text.Id;

                        // A read-only text field is disabled instead of hidden, so the value still
                        // shows.
                        text.Enabled = _customView.Editable;

                        layout.AddView(text);
                    }
                    else
                    {
                        var radioLayout = new LinearLayout(_context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                            Orientation = Orientation.Horizontal
                        };
                        radioLayout.SetGravity(GravityFlags.CenterHorizontal);
                        radioLayout.SetPadding(0, Utils.ConvertDpToPx(5), 0, Utils.ConvertDpToPx(5));

                        var radioGroup = new RadioGroup(_context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(
                                LayoutParams.WrapContent,
                                LayoutParams.WrapContent)
                            {
                                TopMargin = Utils.ConvertDpToPx(8),
                                BottomMargin = Utils.ConvertDpToPx(8),
                                LeftMargin = Utils.ConvertDpToPx(8),
                                RightMargin = Utils.ConvertDpToPx(8),
                                MarginStart = Utils.ConvertDpToPx(8),
                                MarginEnd = Utils.ConvertDpToPx(8),
                                Gravity = GravityFlags.CenterHorizontal
                            },
                            Orientation = Orientation.Horizontal
                        };
                        radioGroup.SetBackgroundResource(_context.Resources.GetIdentifier("radio_group", "drawable", _context.PackageName));


                        var radioIdYes = GenerateViewId();
                        var radioIdNo = GenerateViewId();

                        var radioButtonYes = new RadioButton(_context)
                        {
                            Id = radioIdYes,
                            LayoutParameters = new LinearLayout.LayoutParams(
                                Utils.ConvertDpToPx(120),
                                Utils.ConvertDpToPx(25)),
                            Text = AppResources.Yes,
                            Gravity = GravityFlags.Center,
                            Enabled = _customView.Editable
                        };
                        radioButtonYes.SetBackgroundResource(_context.Resources.GetIdentifier("radio_button_selector", "drawable", _context.PackageName));
                        radioButtonYes.SetTextColor(ResourcesCompat.GetColorStateList(_context.Resources, Resource.Color.com_mvvmcross_plugin_color_green, null));
                        radioButtonYes.SetButtonDrawable(Android.Resource.Color.Transparent);
                        // The yes/no clicks are wired whatever Editable says, but a disabled
                        // button does not deliver clicks, so read-only fields never call the
                        // actions.
                        radioButtonYes.SetOnClickListener(new ClickListener(() =>
                            {
                                _customView.MainAction(_customView.FieldIndex);
                            }));

                        var radioButtonNo = new RadioButton(_context)
                        {
                            Id = radioIdNo,
                            LayoutParameters = new LinearLayout.LayoutParams(
                                Utils.ConvertDpToPx(120),
                                Utils.ConvertDpToPx(25)),
                            Text = AppResources.No,
                            Gravity = GravityFlags.Center,
                            Enabled = _customView.Editable
                        };
                        radioButtonNo.SetBackgroundResource(_context.Resources.GetIdentifier("radio_button_selector", "drawable", _context.PackageName));
                        radioButtonNo.SetTextColor(ResourcesCompat.GetColorStateList(_context.Resources, Resource.Color.com_mvvmcross_plugin_color_green, null));
                        radioButtonNo.SetButtonDrawable(Android.Resource.Color.Transparent);
                        radioButtonNo.SetOnClickListener(new ClickListener(() =>
                            {
                                _customView.SecondaryAction(_customView.FieldIndex);
                            }));

                        radioGroup.AddView(radioButtonYes);
                        radioGroup.AddView(radioButtonNo);

                        // Only a non-empty Value that parses as true selects Yes. Null or empty
                        // selects No, and text that is not "True" or "False" makes
                        // Convert.ToBoolean throw.
                        radioGroup.Check(!string.IsNullOrEmpty(_customView.Value) && Convert.ToBoolean(_customView.Value) ? radioIdYes : radioIdNo);

                        layout.AddView(radioGroup);
                    }
                    #endregion
                }

                // Closing 1dp separator for the last row and for every LABEL_VALUE and BOOLEAN
                // row, since those have no in-row border of their own.
                if (_customView.LastView || _customView.Type == FieldType.LABEL_VALUE || _customView.Type == FieldType.BOOLEAN)
                {
                    var line = new View(_context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(
                            LayoutParams.MatchParent,
                            Utils.ConvertDpToPx(1)),
                    };
                    line.SetBackgroundResource(_context.Resources.GetIdentifier("border_bottom", "drawable", _context.PackageName));

                    layout.AddView(line);
                }

                _customView.View = layout;

                return _customView;
            }
        }
    }
}
