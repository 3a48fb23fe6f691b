using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Util;
using Syncfusion.Android.TreeView.Control.Helpers;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.TreeView.Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;

namespace Syncfusion.Android.TreeView
{
    /// <summary>
    /// Represents the hierarchical data with collapsible nodes.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class SfTreeView : FrameLayout, ITreeCollectionView
    {
        #region Fields

        /// <summary>
        /// To check whether the view loading is done or not
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Verified. Suppression is  OK here.")]
        internal bool IsViewLoaded;

        /// <summary>
        /// To check whether the loaded event of the TreeView is raised its handler
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Verified. Suppression is  OK here.")]
        internal bool IsLoadedEventFired;

        /// <summary>
        /// To check whether the TreeView is in disposing mode or not
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = "Verified. Suppression is  OK here.")]
        private bool IsInDisposing;

        /// <summary>
        /// To handle internal Collection Changed and Property Change methods
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = "Verified. Suppression is  OK here.")]
        private bool IsInternalPropertyChanged;

        /// <summary>
        /// To store the object of TreeViewAdapter
        /// </summary>
        private TreeViewAdapter adapter;

        /// <summary>
        /// AutoExpandMode to holds an information whether all node or individual node should be expanded or collapsed 
        /// automatically when the 
        /// ExpanderState was set as expanded or collapsed.
        /// </summary>
        private AutoExpandMode autoExpandMode;

        /// <summary>
        /// To set the position of the expander button in TreeView.
        /// </summary>
        private ExpanderPosition expanderPosition;

        /// <summary>
        /// Collection of the TreeViewNode contained in the TreeView.
        /// </summary>
        private TreeViewNodeCollection nodes;

        /// <summary>
        /// Specifies the dataobject collection that needs to be displayed in TreeView.
        /// </summary>
        private object itemSource;

        /// <summary>
        /// To hold the childPropertyName
        /// </summary>
        private string childPropertyName;

        /// <summary>
        /// To store hierarchyPropertyDescriptors value
        /// </summary>
        private HierarchyPropertyDescriptors hierarchyPropertyDescriptors;

        /// <summary>
        /// To check whether the SelectedItem should be selected in whole row or Node part.
        /// </summary>
        private bool fullRowSelect;

        /// <summary>
        /// To hold SelectionMode values for single,extended selection and multiple selection process.
        /// </summary>
        private SelectionMode selectionmode;

        /// <summary>
        /// To collect information about all the selected Items in TreeView.
        /// </summary>
        private ObservableCollection<object> selectedItems;

        /// <summary>
        /// To fetch information about the Item which has been recently selected or deselected.
        /// </summary>
        private object currentitem;

        /// <summary>
        /// Specifies the position of the Single Node that is being selected.
        /// </summary>
        private object selecteditem;

        /// <summary>
        /// To hold, whether to animation should be enabled or diabled for the TreeView nodes, while expanding and collapsing
        /// </summary>
        private bool enableAnimation;

        /// <summary>
        /// The mode the expand collapse action has to be performed.
        /// </summary>
        private ExpandActionTarget expandActionTarget;

        /// <summary>
        /// Id that is used from SfTreeView side to identify the SfTreeView in automation side
        /// </summary>
        private string automationId = string.Empty;

        /// <summary>
        /// Returns the TreeNodePopulationMode.
        /// </summary>                             
        private TreeNodePopulationMode nodePopulationMode = TreeNodePopulationMode.OnDemand;
        
        /// <summary>
        /// Returns the NotificationSubscriptionMode.
        /// </summary>
        private NotificationSubscriptionMode notificationSubscriptionMode = NotificationSubscriptionMode.None;

        /// <summary>
        /// Returns the itemheight value for nodes as double
        /// </summary>
        /// <value> The item height value for the nodes.</value>
        /// <remarks>
        /// Item height defines the height of the Nodes in the treeview but it doesn't fullfill when the "Nodes.Count" is zero. The default value is "40".
        /// </remarks>
        private double itemHeight = 40;

        /// <summary>
        /// Returns the indentation value as a double.
        /// </summary>
        /// <value>Represents the indentation value as double for nodes. It's default value is "30".</value>
        /// <remarks>
        /// Indentation defines the distance between the two different level of nodes in the TreeView horizontally.
        /// </remarks>
        private double indentation = 30;

        /// <summary>
        /// Specifies the value for expander width.
        /// </summary>
        /// <remarks>
        /// Expander width defines the width of the button that expands and collapses the nodes of TreeView, when the node has Childs. The default height is "30".
        /// </remarks>
        private double expanderWidth = 30;

        /// <summary>
        /// Represents the value of selection background color.
        /// </summary>
        private global::Android.Graphics.Color selectionbackgroundColor = global::Android.Graphics.Color.ParseColor("#F4F4F4");

        /// <summary>
        /// Represents the value of selection foreground color.
        /// </summary>
        private global::Android.Graphics.Color selectionforegroundColor = global::Android.Graphics.Color.ParseColor("#007CEE");

        /// <summary>
        /// To hold IsScrollBarVisible
        /// </summary>
        private bool isScrollBarVisible = true;
        #endregion

        #region Internal Properties

        /// <summary>
        /// To hold object of the ScreenDencity
        /// </summary>
        internal float Density
        {
            get; set;
        } = 1f;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SfTreeView"/> class.
        /// </summary>
        /// <param name="context">The context</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Reviewed. Suppression is OK here.")]
        public SfTreeView(Context context)
            : base(context)
        {
            this.ValidateLicenseKey();
            this.Density = global::Android.Content.Res.Resources.System.DisplayMetrics.Density;
            this.InitializeTreeView();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SfTreeView" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="attribute">The attribute.</param>
        public SfTreeView(Context context, IAttributeSet attribute)
           : base(context, attribute)
        {
            // Initialization runs before the attributes are mapped, because mapping sets
            // properties whose handlers need the node collection, the view and the layout manager
            // to exist.
            this.ValidateLicenseKey();
            this.Density = global::Android.Content.Res.Resources.System.DisplayMetrics.Density;
            this.InitializeTreeView();
            this.MapCustomAttributes(context, attribute, 0, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SfTreeView" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="attribute">The attribute.</param>
        /// <param name="defaultStyleAttribute">The default style attribute.</param>
        public SfTreeView(Context context, IAttributeSet attribute, int defaultStyleAttribute)
            : base(context, attribute, defaultStyleAttribute)
        {
            this.ValidateLicenseKey();
            this.Density = global::Android.Content.Res.Resources.System.DisplayMetrics.Density;
            this.InitializeTreeView();
            this.MapCustomAttributes(context, attribute, defaultStyleAttribute, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SfTreeView" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="attribute">The attribute.</param>
        /// <param name="defaultStyleAttribute">The default style attribute.</param>
        /// <param name="defaultStyleResource">The default style resource.</param>
        public SfTreeView(Context context, IAttributeSet attribute, int defaultStyleAttribute, int defaultStyleResource)
            : base(context, attribute, defaultStyleAttribute, defaultStyleResource)
        {
            this.ValidateLicenseKey();
            this.Density = global::Android.Content.Res.Resources.System.DisplayMetrics.Density;
            this.InitializeTreeView();
            this.MapCustomAttributes(context, attribute, defaultStyleAttribute, defaultStyleResource);
        }

        #endregion

        #region Attributes

        /// <summary>
        /// This method is used to map the custom attributes of TreeView.
        /// </summary>
        /// <param name="context">The Context.</param>
        /// <param name="attributes">The IAttributeSet.</param>       
        /// <param name="styleAttributes">The StyleAttributes.</param>
        /// <param name="styleResource">The StyleResource.</param>
        internal void MapCustomAttributes(Context context, IAttributeSet attributes, int styleAttributes, int styleResource)
        {
            // The styled-attribute array is recycled at the end. Every path through this method
            // must reach Recycle.
            global::Android.Content.Res.TypedArray array = context.Theme.ObtainStyledAttributes(attributes, Resource.Styleable.SolnoDor, styleAttributes, styleResource);
            // In the designer, sizes and a sample tree are applied first. Attributes read below
            // take these as defaults, so values set in XML still override them.
            if (this.IsInEditMode)
            {
                this.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
                this.ExpanderWidth = 40;
                this.ItemHeight = 40;
                this.Indentation = 20;
                this.LoadDesignerView();
            }

            var childName = array.GetString(Resource.Styleable.SolnoDor_childProperty);
            // An empty childProperty attribute is treated as no child property.
            this.ChildPropertyName = string.IsNullOrEmpty(childName) ? null : childName;
            // Each attribute falls back to the property's current value when it is absent, so the
            // ExpanderWidth of 30, ItemHeight of 40 and Indentation of 30 remain unless XML sets
            // them.
            this.ExpanderWidth = array.GetFloat(Resource.Styleable.SolnoDor_expanderWidth, (float)this.ExpanderWidth);
            this.ItemHeight = array.GetFloat(Resource.Styleable.SolnoDor_itemHeight, (float)this.ItemHeight);
            this.Indentation = array.GetFloat(Resource.Styleable.SolnoDor_indentation, (float)this.Indentation);
            array.Recycle();
        }

        #endregion

        /// <summary>
        /// Fires when the TreeView is loaded with child nodes.
        /// </summary>
        public event EventHandler<TreeViewLoadedEventArgs> Loaded;

        /// <summary>
        /// Fires before node is collapsing.
        /// </summary>
        public event EventHandler<NodeExpandingCollapsingEventArgs> NodeCollapsing;

        /// <summary>
        /// Fires before node is expanding.
        /// </summary>
        public event EventHandler<NodeExpandingCollapsingEventArgs> NodeExpanding;

        /// <summary>
        /// Fires after node is collapsed.
        /// </summary>
        public event EventHandler<NodeExpandedCollapsedEventArgs> NodeCollapsed;

        /// <summary>
        /// Fires after node is expanded.
        /// </summary>
        public event EventHandler<NodeExpandedCollapsedEventArgs> NodeExpanded;

        /// <summary>
        /// Fires when the selctionchanging.
        /// </summary>
        public event EventHandler<ItemSelectionChangingEventArgs> SelectionChanging;

        /// <summary>
        /// Fires when the selctionchanged.
        /// </summary>
        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Fires when the TreeView is tapped on the node
        /// </summary>
        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        /// <summary>
        /// Fires when the node is double tapped
        /// </summary>
        public event EventHandler<ItemDoubleTappedEventArgs> ItemDoubleTapped;

        /// <summary>
        /// Fires when the node is tapped and hold on the node
        /// </summary>
        public event EventHandler<ItemHoldingEventArgs> ItemHolding;

        /// <summary>
        /// Fires when the node with no childs are about to expand
        /// </summary>
        public event EventHandler<LoadOnDemandEventArgs> LoadOnDemand;

        /// <summary>
        /// Triggers when node size was queried.
        /// </summary>              
        public event EventHandler<QueryNodeSizeEventArgs> QueryNodeSize;

        /// <summary>
        /// Gets or sets a value that controls whether to automatically expand or collapse the child nodes when the <see cref="TreeViewNode.IsExpanded"/> 
        /// was setted as true or false.
        /// </summary>
        /// <value>Default value is <see cref="Syncfusion.TreeView.Engine.AutoExpandMode.None"/>.</value>
        public AutoExpandMode AutoExpandMode
        {
            get
            {
                return this.autoExpandMode;
            }

            set
            {
                // AutoExpandMode, NodePopulationMode and NotificationSubscriptionMode are stored
                // without a refresh and are read when the view is built.
                if (this.autoExpandMode != value)
                {
                    this.autoExpandMode = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a TreeNodePopulationMode that controls whether the child nodes must be generated on initially or should load it on demand. 
        /// </summary>
        /// <value>
        /// Default value is <see cref="Syncfusion.TreeView.Engine.TreeNodePopulationMode.OnDemand"/>
        /// </value>
        public TreeNodePopulationMode NodePopulationMode
        {
            get
            {
                return this.nodePopulationMode;
            }

            set
            {
                if (this.nodePopulationMode != value)
                {
                    this.nodePopulationMode = value;
                }
            }
        }
 
        /// <summary>
        /// Gets or sets the value that indicates whether the TreeNodeCollection must track the changes made to data item’s data manipulation operations and child node modification.
        /// </summary>
        /// <value>Default value is <see cref="NotificationSubscriptionMode.None"/>.</value>
        public NotificationSubscriptionMode NotificationSubscriptionMode
        {
            get
            {
                return this.notificationSubscriptionMode;
            }

            set
            {
                if (this.notificationSubscriptionMode != value)
                {
                    this.notificationSubscriptionMode = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the position that expander gets rendered. 
        /// </summary>
        /// <value>Default value is <see cref="ExpanderPosition.Left"/>.</value>
        public ExpanderPosition ExpanderPosition
        {
            get
            {
                return this.expanderPosition;
            }

            set
            {
                if (this.expanderPosition != value)
                {
                    ExpanderPosition oldValue = this.expanderPosition;
                    this.expanderPosition = value;
                    this.OnExpanderPositionChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the node indent.
        /// </summary>
        /// <value>Default value is "30".</value>
        public double Indentation
        {
            get
            {
                return this.indentation;
            }

            set
            {
                if (this.indentation != value)
                {
                    double oldValue = this.indentation;
                    this.indentation = value;
                    this.OnIndentationChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the expander button.
        /// </summary>
        /// <value>Default value is "30".</value>
        public double ExpanderWidth
        {
            get
            {
                return this.expanderWidth;
            }

            set
            {
                if (this.expanderWidth != value)
                {
                    double oldValue = this.expanderWidth;
                    this.expanderWidth = value;
                    this.OnExpanderWidthChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets the Collection of the node contained in TreeView control.
        /// </summary>
        /// <value>
        /// A <see cref="Syncfusion.TreeView.Engine.TreeViewNodeCollection" /> object that represents the collection of TreeViewNode object that are the 
        /// items nested within TreeView control.The default value is an empty collection.
        /// </value>
        public TreeViewNodeCollection Nodes
        {
            get
            {
                return this.nodes;
            }

            set
            {
                if (this.nodes != value)
                {
                    TreeViewNodeCollection oldValue = this.nodes;
                    this.nodes = value;
                    this.OnNodesChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the property that holds the child items of a data object.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        public string ChildPropertyName
        {
            get
            {
                return this.childPropertyName;
            }

            set
            {
                if (this.childPropertyName != value)
                {
                    string oldValue = this.childPropertyName;
                    this.childPropertyName = value;
                    this.OnChildPropertyChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets to the collection of property descriptors that is used to create nested hierarchy in data.
        /// </summary>       
        /// <value>A <see cref="Syncfusion.TreeView.Engine.HierarchyPropertyDescriptors"/> object that represents the collection of property descriptor to populate data in desired hierarchy.</value>
        public HierarchyPropertyDescriptors HierarchyPropertyDescriptors
        {
            get
            {
                return this.hierarchyPropertyDescriptors;
            }

            set
            {
                if (this.hierarchyPropertyDescriptors != value)
                {
                    HierarchyPropertyDescriptors oldValue = this.hierarchyPropertyDescriptors;
                    this.hierarchyPropertyDescriptors = value;
                    this.OnHierarchyPropertyDescriptorsChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a collection object that needs to be displayed in SfTreeView
        /// </summary>
        /// <value>The default value is null.</value>
        public object ItemsSource
        {
            get
            {
                return this.itemSource;
            }

            set
            {
                if (this.itemSource != value)
                {
                    object oldValue = this.itemSource;
                    this.itemSource = value;
                    this.OnItemsSourceChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CustomAdapter that takes Item defined in the user side to populate it in the TreeNodes
        /// </summary>
        /// <value>A <see cref="TreeViewAdapter" /> object that represents the object of the TreevViewAdapter where we have defined Items.
        /// By default returns TreeViewAdapter object</value>
        public TreeViewAdapter Adapter
        {
            get
            {
                return this.adapter;
            }

            set
            {
                if (this.adapter != value)
                {
                    TreeViewAdapter oldValue = this.adapter;
                    this.adapter = value;
                    this.OnTreeViewAdapterChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the height of the node.
        /// </summary>
        /// <value>Represents the item height value for the values as double." The default value is "40".</value>
        public double ItemHeight
        {
            get
            {
                return this.itemHeight;
            }

            set
            {
                if (this.itemHeight != value)
                {
                    double oldValue = this.itemHeight;
                    this.itemHeight = value;
                    this.OnItemHeightChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that controls to perform the selection in whole row or node part of the TreeView.
        /// </summary>
        /// <value>
        /// Represents the node that has been selected in TreeView. It's default value is false.
        /// </value>
        /// <remarks>
        /// This boolean property defines whether the node with content must be occupied by Template or not. If this property is set as true then node
        /// will be occupied by Template if not only part of the node will be occupied by Template.
        /// </remarks>
        public bool FullRowSelect
        {
            get
            {
                return this.fullRowSelect;
            }

            set
            {
                if (this.fullRowSelect != value)
                {
                    bool oldValue = this.fullRowSelect;
                    this.fullRowSelect = value;
                    this.OnFullRowSelectChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selection mode that controls how user must be able to select the item in TreeView.
        /// </summary>
        public SelectionMode SelectionMode
        {
            get
            {
                return this.selectionmode;
            }

            set
            {
                if (this.selectionmode != value)
                {
                    SelectionMode oldValue = this.selectionmode;
                    this.selectionmode = value;
                    this.OnSelectionModeChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets a collection containing the items that are currently selected in the TreeView.
        /// </summary>
        /// <value>
        /// Represents the node that has been selected in TreeView.
        /// By default node will not be selected in TreeView.
        /// </value>
        public ObservableCollection<object> SelectedItems
        {
            get
            {
                return this.selectedItems;
            }

            set
            {
                if (this.selectedItems != value)
                {
                    ObservableCollection<object> oldValue = this.selectedItems;
                    this.selectedItems = value;
                    this.OnSelectedItemsChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the currently active item in the TreeView.
        /// </summary>
        /// <value>Default value is null.</value>
        public object CurrentItem
        {
            get
            {
                return this.currentitem;
            }

            set
            {
                if (this.currentitem != value)
                {
                    object oldValue = this.currentitem;
                    this.currentitem = value;
                    this.OnCurrentItemChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a single node that needs to be selected in TreeView.
        /// </summary>
        /// <value>Default value is null.</value>
        public object SelectedItem
        {
            get
            {
                return this.selecteditem;
            }

            set
            {
                if (this.selecteditem != value)
                {
                    object oldValue = this.selecteditem;
                    this.selecteditem = value;
                    this.OnSelectedItemChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a selection background color.
        /// </summary>
        /// <value>Default value is Color.ParseColor("#F4F4F4").</value>
        public global::Android.Graphics.Color SelectionBackgroundColor
        {
            get
            {
                return this.selectionbackgroundColor;
            }

            set
            {
                if (this.selectionbackgroundColor != value)
                {
                    var oldValue = this.selectionbackgroundColor;
                    this.selectionbackgroundColor = value;
                    this.OnSelectionBackgroundColorChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a selection forecolor.
        /// </summary>
        /// <value>Default value is Color.ParseColor("#007CEE").</value>
        public global::Android.Graphics.Color SelectionForegroundColor
        {
            get
            {
                return this.selectionforegroundColor;
            }

            set
            {
                if (this.selectionforegroundColor != value)
                {
                    var oldValue = this.selectionforegroundColor;
                    this.selectionforegroundColor = value;
                    this.OnSelectionForegroundColorChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the ScrollBar visibility.
        /// </summary>
        public bool IsScrollBarVisible
        {
            get
            {
                return this.isScrollBarVisible;
            }
            set
            {
                // This setter and IsAnimationEnabled store the value without refreshing the view.
                this.isScrollBarVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value where the animation is enabled to nodes.
        /// </summary>
        /// <remarks>
        /// If true animations appear when expand or collapse operation is performed.
        /// </remarks>
        public bool IsAnimationEnabled
        {
            get
            {
                return this.enableAnimation;
            }

            set
            {
                this.enableAnimation = value;
            }
        }

        /// <summary>
        /// Gets or sets a value to holds an information whether the expand collapse action has to be performed.
        /// </summary>
        public ExpandActionTarget ExpandActionTarget
        {
            get
            {
                return expandActionTarget;
            }

            set
            {
                expandActionTarget = value;
            }
        }

        /// <summary>
        /// Gets or sets <see cref="SelectionController "/>
        /// </summary>
        /// <value>The default value is null</value>
        public SelectionController SelectionController
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ID used when accessing internal from Xamarin.UITest  
        /// </summary>
        /// <value>The default value is <see cref="string.Empty"/>.</value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Verified. Suppression is  OK here.")]
        internal string AutomationId
        {
            get
            {
                return this.automationId;
            }

            set
            {
                if (this.automationId != value)
                {
                    this.automationId = value;

                    // A null AutomationId is stored as an empty string, so the getter never
                    // returns null.
                    if (this.automationId == null)
                    {
                        this.automationId = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the gesture instance used to perform Tap and Hold touch gestures.
        /// </summary>
        /// <value>The default value is "Null".</value>
        internal TouchGesture SelectionGesture
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the instance of the LayoutManager class used to lay out the nodes in the TreeView.
        /// </summary>
        internal LayoutBase LayoutManager
        {
            get;
            set;
        }

        /// <summary>
        /// treeView currently holds any type of data in enumerable form.
        /// </summary>
        internal TreeCollectionView View
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets instance of ItemGenerator which we are using for Template
        /// </summary>      
        internal ItemGenerator ItemGenerator
        {
            get; set;
        }

        /// <summary>
        /// Gets or Sets instance of ExtendedScrollView handling scroll operations
        /// </summary>
        internal ExtendedScrollView ExtendedScrollView
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the instance of the TreeNodeContainer class which represents pan surface view.
        /// </summary>
        internal TreeNodeContainer TreeNodeContainer
        {
            get;
            set;
        }

        #region Public Methods

        /// <summary>
        /// Expand the TreeViewNode found in TreeViewNodeCollection.
        /// </summary>
        /// <param name="treeViewNode">Represents item that needs to be expanded</param> 
        public void ExpandNode(TreeViewNode treeViewNode)
        {
            if (treeViewNode == null)
            {
                return;
            }

            // The flag is raised only while the engine changes the node. Node_PropertyChanged
            // ignores IsExpanded while it is set, which stops the engine's own IsExpanded change
            // from calling back into ExpandNode. It must be cleared before the refresh so that
            // later changes made by the user are handled again.
            this.IsInternalPropertyChanged = true;
            this.View.ExpandNode(treeViewNode, treeViewNode.Level);
            this.IsInternalPropertyChanged = false;
            // The root's cached row data is marked dirty after the engine has changed the tree, so
            // the row count read by RefreshTreeView reflects the expanded children.
            this.View.RootNode.SetDirty();
            this.View.RootNode.ResetCache = true;
            if (this.IsAnimationEnabled)
            {
                // The node is handed to the layout manager before the refresh, so the animation
                // applies to this node's rows during the layout that follows.
                this.LayoutManager.NodeInAnimation = treeViewNode;
            }

            this.RefreshTreeView(false);
        }

        /// <summary>
        /// Collapses the TreeViewNode found in TreeViewNodeCollection.
        /// </summary>
        /// <param name="treeViewNode">Represents item that needs to be collapsed.</param>
        public void CollapseNode(TreeViewNode treeViewNode)
        {
            if (treeViewNode == null)
            {
                return;
            }

            // Same guard as in ExpandNode: IsExpanded notifications raised by the engine during
            // the collapse are not routed back into CollapseNode.
            this.IsInternalPropertyChanged = true;
            this.View.CollapseNode(treeViewNode, treeViewNode.Level);
            this.IsInternalPropertyChanged = false;
            this.View.RootNode.SetDirty();

            if (this.IsAnimationEnabled)
            {
                this.LayoutManager.NodeInAnimation = treeViewNode;
            }

            this.RefreshTreeView(false);
        }

        /// <summary>
        /// Collapses TreeViewNodeCollection found in TreeView, based on the value specified in the level
        /// </summary>          
        /// <param name="level">
        /// Represents the value of the level at which nodes should be collapsed</param>
        public void CollapseNodes(int level = -1)
        {
            this.IsInternalPropertyChanged = true;
            this.View.CollapseNodes(level);
            this.IsInternalPropertyChanged = false;
                this.View.RootNode.SetDirty();
            this.RefreshTreeView(false);
        }

        /// <summary>
        /// Expands TreeViewNodeCollection found in TreeView, based on the value specified in the level
        /// </summary>
        /// <param name="level">
        /// Represents the value of the level at which nodes should be expanded</param>
        public void ExpandNodes(int level = -1)
        {
            this.IsInternalPropertyChanged = true;
            this.View.ExpandNodes(level);
            this.IsInternalPropertyChanged = false;
                this.View.RootNode.SetDirty();
            this.RefreshTreeView(false);
        }

        /// <summary>
        /// Expand all the TreeViewNode found in TreeViewNodeCollection.
        /// </summary>
        public void ExpandAll()
        {
            // This relies on the default level of -1.
            this.ExpandNodes();
        }

        /// <summary>
        /// Collapses all TreeViewNodeCollection found in TreeView.
        /// </summary>
        public void CollapseAll()
        {
            // This relies on the default level of -1.
            this.CollapseNodes();
        }

        /// <summary>
        /// This method is used to select all the nodes in the tree view.
        /// </summary>
        public void SelectAll()
        {
            // Nothing is selected when there are no rows or no selection controller.
            if (this.View == null || this.View.RootNode == null || this.View.RootNode.Count <= 0 || this.SelectionController == null)
            {
                return;
            }

            this.SelectionController.SelectAll(this.View.RootNode);
        }

        /// <summary>
        /// Bring the view area of SfTreeView control to the specified TreeViewNode.
        /// </summary>
        /// <param name="item">Represents the item to which the view area should be scrolled.</param> 
        /// <param name="disableAnimation">To disable animation for BringIntoView action  </param>
        /// <param name="canExpand">To automatically expand the parent nodes if the node is a collapsed child node.</param>
        /// <param name="scrollToPosition">The position at which the item should be placed after scrolling.</param>
        public void BringIntoView(TreeViewNode item, bool disableAnimation = false, bool canExpand = false, ScrollToPosition scrollToPosition = ScrollToPosition.Start)
        {
            if (this.View == null || this.View.RootNode == null || item == null)
            {
                return;
            }

            // The index is the position in the flattened list of visible rows. It is -1 when the
            // node sits under a collapsed parent.
            int itemIndex = this.View.RootNode.IndexOf(item);

            if (canExpand && itemIndex == -1)
            {
                // This expands the collapsed ancestors. Each one is expanded by setting
                // IsExpanded, which goes through Node_PropertyChanged and ExpandNode, so the rows
                // exist before the index is looked up again.
                this.ValidateCollapsedNode(this.Nodes, item);
            }

            // The index is looked up again after any expansion. If it is still -1, the helper
            // clamps it to row 0.
            itemIndex = this.View.RootNode.IndexOf(item);
            this.BringIntoView(itemIndex, scrollToPosition, disableAnimation);
        }

        /// <summary>
        /// Bring the view area of SfTreeView control to the specified data object.
        /// </summary>
        /// <param name="dataObject">Represents the data object to which the view area should be scrolled.</param>
        /// <param name="disableAnimation">Disable animation for BringIntoView action  </param>
        /// <param name="canExpand">To automatically expand the parent nodes if the node is a collapsed child node.</param>
        /// <param name="scrollToPosition">The position at which the item should be placed after scrolling.</param>
        public void BringIntoView(object dataObject, bool disableAnimation = false, bool canExpand = false, ScrollToPosition scrollToPosition = ScrollToPosition.Start)
        {
            if (this.View == null || this.View.RootNode == null || dataObject == null)
            {
                return;
            }

            // The lookup is by data object. With canExpand the tree is searched by comparing each
            // node's Content to the object by reference.
            int itemIndex = this.View.RootNode.IndexOf(dataObject);

            if (canExpand && itemIndex == -1)
            {
                this.ValidateCollapsedNode(this.Nodes, dataObject);
            }

            itemIndex = this.View.RootNode.IndexOf(dataObject);
            this.BringIntoView(itemIndex, scrollToPosition, disableAnimation);
        }

        /// <summary>
        /// Regenerate all nodes that are visible on viewport.
        /// </summary>
        public void RefreshView()
        {
            // This resets row heights as well, unlike the expand and collapse paths.
            this.RefreshTreeView(true);
        }

        /// <summary>
        /// Resets the TreeView nodes and level for refreshing the selected data only.
        /// </summary>
        /// <param name="data">Represents the data to refresh.</param>
        /// <remarks>
        /// Call this method after setting the node’s properties like IsChecked or IsExpanded to refresh the TreeView nodes.
        /// </remarks>
        public void ResetTreeViewItems(object data = null)
        {
            // Nothing is reset before the first measure has loaded the view, or while the control
            // is being disposed.
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            if (data != null)
            {
                // Setting ItemIndex to -1 and marking the item dirty makes the layout manager
                // rebind that one item on the next layout pass. Data that has no realized item is
                // ignored.
                TreeViewItemInfoBase treeInfo = this.LayoutManager.GetItemInfo(data);
                if (treeInfo != null)
                {
                    treeInfo.ItemIndex = -1;
                    treeInfo.IsDirty = true;
                }
            }
            else
            {
                // With no data given, every realized node item is reset. The false argument leaves
                // the node views themselves in place.
                this.LayoutManager.ResetTreeViewItems(ItemType.Node, false);
            }

            TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
        }
        #endregion

        #region ITreeCollectionView

        /// <summary>
        /// Represents the actions to handle the property changed event handler.
        /// </summary>
        /// <param name="node">Represents the changed node.</param>
        /// <param name="notificationSource">Represents the notification source.</param>
        /// <param name="e">Represents the property changed events arguments.</param>
        void ITreeCollectionView.Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            // These properties change what the expander or the content shows, not the number of
            // rows. Only this node's item is flagged to reload its expander and rebind.
            if (e.PropertyName == "ShowExpanderAnimation" || e.PropertyName == "Content" || e.PropertyName == "HasChildNodes")
            {
                var itemInfo = this.LayoutManager.GetItemInfo(node);
                if (itemInfo != null)
                {
                    itemInfo.NeedToReloadExpanderView = true;
                    itemInfo.IsDirty = true;
                    TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
                }
            }
            else
            if (e.PropertyName == "IsExpanded" && !this.IsInternalPropertyChanged)
            {
                // An IsExpanded change made from outside, with the internal flag clear, is routed
                // through ExpandNode or CollapseNode, so the rows and the animation follow the
                // node's state.
                if (node.IsExpanded)
                {
                    this.ExpandNode(node);
                }
                else
                {
                    this.CollapseNode(node);
                }

                this.View.RootNode.SetDirty();
                this.RefreshTreeView(false);
            }
        }

        /// <summary>
        /// Represents the method to handle the changed event of a child items source.
        /// </summary>
        /// <param name="node">Represents the node.</param>
        /// <param name="oldChildNodesCount">Represents the old child nodes count</param>
        /// <param name="newChildNodescount">Represents the new child nodes count</param>
        /// <param name="e">Represents the property changed event arguments.</param>
        void ITreeCollectionView.ChildItemsSourceChanged(TreeViewNode node, int oldChildNodesCount, int newChildNodescount, PropertyChangedEventArgs e)
        {
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            // The node's children start on the row just after the node. For example, a node on row
            // 3 whose child source went from 2 to 5 items loses rows 4 and 5, then gets 5 rows
            // inserted at row 4.
            int lineIndex = this.View.RootNode.IndexOf(node) + 1;
            this.UpdateLineIndex(NotifyCollectionChangedAction.Remove, lineIndex, oldChildNodesCount);
            this.UpdateLineIndex(NotifyCollectionChangedAction.Add, lineIndex, newChildNodescount);
        }

        /// <summary>
        /// Represents the actions to handle the node collection event handler.
        /// </summary>
        /// <param name="parentNode">Represents the parent nodes.</param>
        /// <param name="count">Represents the visible count.</param>
        /// <param name="e">Represents the notify collection changed event arguments.</param>
        void ITreeCollectionView.Node_CollectionChanged(TreeViewNode parentNode, int count, NotifyCollectionChangedEventArgs e)
        {
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            if (this.TreeNodeContainer != null)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    // Add inserts as many rows as the first new node's cached amount, starting at
                    // the new index. Only the first item in NewItems is used for the count.
                    this.UpdateLineIndex(e.Action, e.NewStartingIndex, ((TreeViewNode)e.NewItems[0]).GetYAmountCache());
                }
                else if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    // A move is a remove at the old index followed by an insert of the same row
                    // amount at the new index. Both counts come from the moved node, so the total
                    // row count is unchanged.
                    this.UpdateLineIndex(NotifyCollectionChangedAction.Remove, e.OldStartingIndex, ((TreeViewNode)e.OldItems[0]).GetYAmountCache());
                    this.UpdateLineIndex(NotifyCollectionChangedAction.Add, e.NewStartingIndex, ((TreeViewNode)e.OldItems[0]).GetYAmountCache());
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    this.UpdateLineIndex(e.Action, e.OldStartingIndex, ((TreeViewNode)e.OldItems[0]).GetYAmountCache());
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    var lineIndex = this.View.RootNode.IndexOf(e.NewItems[0]);
                    // Replace is applied as a remove of the old node's cached row amount and an
                    // insert of the new node's amount, both at the row the new node now occupies
                    // in the flattened root list. For example, swapping a node that shows 3 rows
                    // for one that shows 1 at row 6 removes rows 6 to 8 and inserts one row at 6.
                    int oldItemCount = ((TreeViewNode)e.OldItems[0]).GetYAmountCache();
                    int newItemCount = ((TreeViewNode)e.NewItems[0]).GetYAmountCache();
                    this.UpdateLineIndex(NotifyCollectionChangedAction.Remove, lineIndex, oldItemCount);
                    this.UpdateLineIndex(NotifyCollectionChangedAction.Add, lineIndex, newItemCount);
                }
                else if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    // Reset only removes rows. It starts just below the parent, or at row 0 for
                    // the top level, and removes the visible count passed in. No rows are inserted
                    // here, so any new rows must come from later Add notifications.
                    var lineIndex = parentNode == null ? 0 : this.View.RootNode.IndexOf(parentNode) + 1;
                    this.UpdateLineIndex(NotifyCollectionChangedAction.Remove, lineIndex, count);
                }

                TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// This method is used to handle the loaded event of the TreeView.
        /// </summary>
        internal void RaiseTreeViewLoadedEvent()
        {
            this.IsLoadedEventFired = true;
            if (this.Loaded != null)
            {
                this.Loaded(this, new TreeViewLoadedEventArgs());
            }
        }

        /// <summary>
        /// Event triggered when the TreeViewnode is expanding
        /// </summary>
        /// <param name="treeViewNode">The item that is being expanded</param>
        /// <returns>True when the node is expandable</returns>
        internal bool RaiseNodeExpandingEvent(TreeViewNode treeViewNode)
        {
            if (this.NodeExpanding != null)
            {
                NodeExpandingCollapsingEventArgs args = new NodeExpandingCollapsingEventArgs();
                args.Node = treeViewNode;
                this.NodeExpanding(this, args);
                // A handler that sets Cancel stops the expansion. With no handler attached, the
                // expansion always goes ahead.
                return !args.Cancel;
            }

            return true;
        }

        /// <summary>
        /// Event triggered when the TreeViewnode is expanded
        /// </summary>
        /// <param name="treeViewNode">The item that was expanded</param>
        internal void RaiseNodeExpandedEvent(TreeViewNode treeViewNode)
        {
            if (this.NodeExpanded != null)
            {
                NodeExpandedCollapsedEventArgs args = new NodeExpandedCollapsedEventArgs();
                args.Node = treeViewNode;
                this.NodeExpanded(this, args);
            }
        }

        /// <summary>
        /// Event triggered when the tree view node is collapsing
        /// </summary>
        /// <param name="treeViewNode">The item that is being collapsed</param>
        /// <returns>True when item is to be collapsed</returns>
        internal bool RaiseNodeCollapsingEvent(TreeViewNode treeViewNode)
        {
            if (this.NodeCollapsing != null)
            {
                NodeExpandingCollapsingEventArgs args = new NodeExpandingCollapsingEventArgs();
                args.Node = treeViewNode;
                this.NodeCollapsing(this, args);
                return !args.Cancel;
            }

            return true;
        }

        /// <summary>
        /// Event is triggered when the tree view node was collapsed.
        /// </summary>
        /// <param name="treeViewNode">The item that is being collapsed</param>
        internal void RaiseNodeCollapsedEvent(TreeViewNode treeViewNode)
        {
            if (this.NodeCollapsed != null)
            {
                NodeExpandedCollapsedEventArgs args = new NodeExpandedCollapsedEventArgs();
                args.Node = treeViewNode;
                this.NodeCollapsed(this, args);
            }
        }

        /// <summary>
        /// Event is triggered when the selection is changing
        /// </summary>
        /// <param name="addeditems">The selected items</param>
        /// <param name="removeditems">The deselected items</param>
        /// <returns>True when the item selection is changing</returns>
        internal bool RaiseSelectionChangingEvent(IList<object> addeditems, IList<object> removeditems)
        {
            if (this.SelectionChanging != null)
            {
                ItemSelectionChangingEventArgs args = new ItemSelectionChangingEventArgs();
                args.AddedItems = addeditems;
                args.RemovedItems = removeditems;
                this.SelectionChanging(this, args);
                return !args.Cancel;
            }

            return true;
        }
        /// <summary>
        /// Event is triggered when the selection is changed
        /// </summary>
        /// <param name="addeditems">The selected Items</param>
        /// <param name="removeditems">The deselected Items</param>
        internal void RaiseSelectionChangedEvent(IList<object> addeditems, IList<object> removeditems)
        {
            if (this.SelectionChanged != null)
            {
                ItemSelectionChangedEventArgs args = new ItemSelectionChangedEventArgs();
                args.AddedItems = addeditems;
                args.RemovedItems = removeditems;
                this.SelectionChanged(this, args);
            }
        }

        /// <summary>
        /// Event triggered when the node was clicked
        /// </summary>
        /// <param name="treeViewNode">The item that was clicked</param>
        /// <param name="position">The position of the node that was tapped</param>
        /// <returns>True when the node needs to be expanded or collapsed</returns>
        internal bool RaiseItemTapped(TreeViewNode treeViewNode, global::Android.Graphics.Point position)
        {
            if (this.ItemTapped != null)
            {
                ItemTappedEventArgs args = new ItemTappedEventArgs();
                args.Node = treeViewNode;
                args.Position = position;
                this.ItemTapped(this, args);
                // Setting Handled makes this return false, so the caller skips its default tap
                // action. With no handler attached, the result is always true.
                return !args.Handled;
            }

            return true;
        }

        /// <summary>
        /// Event triggered when the node was double tapped
        /// </summary>
        /// <param name="treeViewNode">The item that was tapped</param>
        /// <param name="position">The position of the node that was tapped</param>
        /// <returns>True when the node needs to be expanded or collapsed</returns>
        internal bool RaiseItemDoubleTapped(TreeViewNode treeViewNode, global::Android.Graphics.Point position)
        {
            if (this.ItemDoubleTapped != null)
            {
                ItemDoubleTappedEventArgs args = new ItemDoubleTappedEventArgs();
                args.Node = treeViewNode;
                args.Position = position;
                this.ItemDoubleTapped(this, args);
                return !args.Handled;
            }

            return true;
        }

        /// <summary>
        /// Event triggered when the node was held on
        /// </summary>
        /// <param name="treeViewNode">The item that was held on</param>
        /// <param name="position">The position of the node that was tapped</param>
        /// <returns>True when the node needs to be expanded or collapsed</returns>
        internal bool RaiseItemHolding(TreeViewNode treeViewNode, global::Android.Graphics.Point position)
        {
            if (this.ItemHolding != null)
            {
                ItemHoldingEventArgs args = new ItemHoldingEventArgs();
                args.Node = treeViewNode;
                args.Position = position;
                this.ItemHolding(this, args);
                return !args.Handled;
            }

            return true;
        }

        internal void RaiseQueryNodeSize(QueryNodeSizeEventArgs args)
        {
            if (this.QueryNodeSize != null)
            {
                this.QueryNodeSize(this, args);
            }
        }

        internal bool CanQueryNodeSize()
        {
            // Callers can skip building size arguments when no handler is attached.
            return this.QueryNodeSize != null;
        }
  
        /// <summary>
        /// Represents the action to check whether to raise the load on demand event.
        /// </summary>
        /// <param name="treeViewNode">Represents the node.</param>
        /// <param name="action">Represents the actions to do.</param>
        /// <param name="hasChildNodes">Represents a value indicating whether the node has child nodes or not</param>
        void ITreeCollectionView.RequestLoadOnDemand(TreeViewNode treeViewNode, Action action, ref bool hasChildNodes)
        {
            if (this.LoadOnDemand != null)
            {
                LoadOnDemandEventArgs args = new LoadOnDemandEventArgs();
                args.Node = treeViewNode;
                args.Action = action;
                this.LoadOnDemand(this, args);
                // The handler's answer is written back through the ref argument. When no handler
                // is attached, the caller's value is left unchanged.
                hasChildNodes = args.HasChildNodes;
            }
        }

        /// <summary>
        /// Represents the condition check for triggering the load on demand.
        /// </summary>
        /// <returns>Returns true when the load on demand event has handlers.</returns>
        bool ITreeCollectionView.CanTriggerLoadOnDemand()
        {
            return this.LoadOnDemand != null;
        }

        /// <summary>
        /// Determines the parent node’s status when the data object is expanded.
        /// </summary>
        /// <param name="treeViewNode">Represents the node.</param>
        /// <returns>The action status.</returns>
        internal bool CanRaiseLoadOnDemandEvent(TreeViewNode treeViewNode)
        {
            ITreeCollectionView treeCollectionView = this;
            bool hasChildNodes = false;
            if (treeCollectionView.CanTriggerLoadOnDemand())
            {
                // Load on demand is done in two phases. The handler is first asked for the status,
                // and it is asked to populate nodes only if it set HasChildNodes to true.
                treeCollectionView.RequestLoadOnDemand(treeViewNode, Action.RequestStatus, ref hasChildNodes);
                if (hasChildNodes == true)
                {
                    treeCollectionView.RequestLoadOnDemand(treeViewNode, Action.PopulateNodes, ref hasChildNodes);
                }
            }

            // Returns false when no handler is attached or when the handler reports no children.
            return hasChildNodes;
        }

        /// <summary>
        /// This method is used to raise the load on demand event.
        /// </summary>
        /// <param name="treeViewNode">Represents the loaded node.</param>
        void ITreeCollectionView.CanRaiseLoadOnDemandEvent(TreeViewNode treeViewNode)
        {
            this.CanRaiseLoadOnDemandEvent(treeViewNode);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// This method is used to refresh the whole TreeView.
        /// </summary>
        internal void RefreshTreeView(bool canResetRowHeight, bool canResetNodeView = false)
        {
            // Refreshes are skipped until the view is loaded and while disposing, so setters used
            // during construction do not touch the layout.
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            // The row count is updated before row heights are reset, so the heights are built for
            // the new number of rows.
            this.LayoutManager.UpdateRowCount();
            if (canResetRowHeight)
            {
                this.TreeNodeContainer.ResetRowHeights();
            }

            if (canResetNodeView)
            {
                // When true, node views are reset as well as their bindings, as after a change to
                // indentation or expander width.
                this.LayoutManager.ResetTreeViewItems(ItemType.Node, true);
            }
            else
            {
                this.LayoutManager.ResetTreeViewItems();
            }

            TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
        }

        /// <summary>
        /// This method is used to generate the treecollectionview for given data object.
        /// </summary>
        /// <param name="itemsSource">Represents the name of object to populate in the TreeView.</param>
        internal void CreateTreeCollectionView(object itemsSource)
        {
            // Clearing the source falls back to a new empty node collection. Setting it builds an
            // unbound view through OnNodesChanged, because ItemsSource is already null.
            if (itemsSource == null)
            {
                this.Nodes = new TreeViewNodeCollection(null);
                return;
            }

            IEnumerable listSource = this.GetSourceList(itemsSource);
            // A source that is not IEnumerable reaches the view as null.
            this.View = new TreeNestedCollectionView(listSource, this);
            // The root is built from the current Nodes before Nodes is replaced by the view's
            // generated nodes. Setting Nodes here does not build an unbound view, because
            // ItemsSource is non-null.
            this.View.RootNode = new TopLevelNode(this.Nodes);
            this.View.RootNode.ResetCache = true;
            this.Nodes = this.View.Nodes;
            this.View.RootNode.RootNodes = this.View.Nodes;
            this.View.RootNode.SetDirty();
            if (this.TreeNodeContainer != null)
            {
                TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
            }
        }

        /// <summary>
        /// This method is used to create TreeUnboundCollectionView for given data object.
        /// </summary>
        internal void CreateTreeUnboundCollectionView()
        {
            this.View = new TreeUnboundCollectionView(this.Nodes, this);
            this.View.RootNode = new TopLevelNode(this.Nodes);
            // Marking the root dirty resets its cached state before the root nodes and cache flag
            // are set.
            this.View.RootNode.SetDirty(); // To Reset Root Node Properties
            this.View.RootNode.RootNodes = this.View.Nodes;
            this.View.RootNode.ResetCache = true;
            if (this.LayoutManager != null)
            {
                // The layout manager may not exist yet during construction, and the container
                // exists only after attach, so both are checked.
                this.LayoutManager.ResetTreeViewItems(ItemType.Node, true);
            }

            if (this.TreeNodeContainer != null)
            {
                TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
            }
        }
        /// <summary>
        /// To get the source list
        /// </summary>
        /// <param name="source">Defines source to be add to treeview</param>
        /// <returns>System.Collections.IEnumerable</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reviewed. Suppression is OK here.")]
        internal IEnumerable GetSourceList(object source)
        {
            IEnumerable listSource = null;
            if (source != null)
            {
                listSource = source as IEnumerable;
            }

            return listSource;
        }

        /// <summary>
        /// This method is used to bring the selected nodes to the viewable area.
        /// </summary>
        /// <param name="itemIndex">The, bring into view should happen at.</param>
        /// <param name="scrollToPosition">Represents the BringIntoViewPlacement of an item when rendered in a SfTreeView control.</param>
        /// <param name="disableAnimation">To disable animation for BringIntoView action</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Verified. Suppression is  OK here.")]
        internal void BringIntoView(int itemIndex, ScrollToPosition scrollToPosition = ScrollToPosition.MakeVisible, bool disableAnimation = false)
        {
            // Nothing scrolls until rows have been laid out and made visible, or when the node
            // collection is empty.
            if (this.TreeNodeContainer.ScrollRows.GetVisibleLines(false).Count <= 0 || this.Nodes != null && this.Nodes.Count <= 0)
            {
                return;
            }

            // The index is clamped into the row range. For example, -1 becomes 0, and 120 with 50
            // rows becomes 49. With no rows it becomes -1, and the current scroll offset is used
            // as the position.
            if (itemIndex < 0)
            {
                itemIndex = 0;
            }
            else if (itemIndex >= this.TreeNodeContainer.RowCount - 1)
            {
                itemIndex = this.TreeNodeContainer.RowCount - 1;
            }

            var position = itemIndex >= 0 ? this.TreeNodeContainer.GetCumulativeDistance(itemIndex) : this.TreeNodeContainer.ScrollOffset;

            // For the last row, when its start lies beyond the current scroll bar value, the row's
            // own height is added to the target. This lets the last row be scrolled fully into
            // view.
            if (position > this.TreeNodeContainer.ScrollBar.Value && itemIndex == this.TreeNodeContainer.RowCount - 1)
            {
                position += this.TreeNodeContainer.RowHeights[itemIndex];
            }

            var pos = this.ProcessPositionToScroll(position, scrollToPosition, itemIndex);
            TreeViewHelper.UpdateScrollPosition(this, pos, disableAnimation);
        }

        /// <summary>
        /// Process the available scroll area with selected position.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Verified. Suppression is  OK here.")]
        internal double ProcessPositionToScroll(double position, ScrollToPosition scrollToPosition, int rowIndex)
        {
            // The height of the viewport is taken as the clip end of the last visible body row.
            // All modes below measure against it.
            VisibleLinesCollection visibleRows = this.TreeNodeContainer.ScrollRows.GetVisibleLines(false);
            int lastRowIndex = visibleRows[visibleRows.LastBodyVisibleIndex].LineIndex;
            Syncfusion.GridCommon.Utility.DoubleSpan itemRange = this.TreeNodeContainer.ScrollRows.GetVisibleLinesClipPoints(lastRowIndex, lastRowIndex);
            double itemHeight = this.TreeNodeContainer.RowHeights[rowIndex];

            switch (scrollToPosition)
            {
                case ScrollToPosition.MakeVisible:
                    // get the position (at which row should be scrolled  )
                    double itemEndPosition = position + itemHeight;
                    double currentScrollposition = TreeViewHelper.GetNativeScrollOffset(this.TreeNodeContainer.ScrollOwner);
                    double scrollrange = currentScrollposition + itemRange.End;

                    // For example, with the view at offset 200, a viewport of 600 and a row at 400
                    // to 440, the row already lies inside 200 to 800. The current offset is
                    // returned, so there is no scroll.
                    if ((position >= currentScrollposition) && (itemEndPosition <= scrollrange))
                    {
                        // to avoid unnecessary scrolling when condition matches
                        return currentScrollposition;
                    }
                    else if (itemEndPosition > scrollrange)
                    {
                        // The target scrolls just far enough for the row's bottom to meet the
                        // viewport's bottom. For example, a row at 900 of height 40 in a viewport
                        // of 600 gives 900 + 40 - 600 = 340.
                        return position + itemHeight - itemRange.End;
                    }
                    else
                    {
                        return position;
                    }

                case ScrollToPosition.Center:
                    // get the center position (at which row should be scrolled  )
                    return position + (itemHeight / 2) - (itemRange.End / 2);

                case ScrollToPosition.End:
                    // get the end position (at which row should be scrolled  )
                    return position + itemHeight - itemRange.End;
                default:
                    // get the start position (at which row should be scrolled )
                    return position;
            }
        }        

        /// <summary>
        /// Refresh treenode container
        /// </summary>
        internal void RefreshTreeNodeContainer()
        {
            if (this.IsViewLoaded)
            {
                TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
            }
        }

        /// <summary>
        /// This method will be invoked when selectionmode is changed in treeview.
        /// </summary>
        /// <param name="oldValue">The old value for selection mode</param>
        /// <param name="newValue">The new value for selection mode</param>
        internal void OnSelectionModeChanged(SelectionMode oldValue, SelectionMode newValue)
        {
            if (this.IsInDisposing)
            {
                return;
            }

            // Switching to a single mode keeps only the most recently added selection. For
            // example, selected [A, B, C] becomes [C].
            if (this.SelectionMode == SelectionMode.Single || this.SelectionMode == SelectionMode.SingleDeselect)
            {
                if (this.SelectedItems.Count > 1)
                {
                    var lastSelectedItem = this.SelectedItems[this.SelectedItems.Count - 1];
                    this.SelectedItems.Clear();
                    this.SelectedItems.Add(lastSelectedItem);
                }
            }

            // Switching to None clears all selection. The clear reaches the selection controller
            // through the collection's change event.
            if (this.SelectionMode == SelectionMode.None)
            {
                if (this.SelectedItems.Count > 0)
                {
                    this.SelectedItems.Clear();
                }
            }
        }

        #endregion

        #region protected methods 

        /// <summary>
        /// This method is used to dispose the resource or views used in TreeView.
        /// </summary>
        /// <param name="disposing">Indicates whether managed resources are being disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the parts below. A finalizer call returns without
            // touching them.
            if (!disposing)
            {
                return;
            }

            // The flag is set before anything else, so the change handlers raised by the null
            // assignments below (Nodes, Adapter, SelectedItems, SelectedItem, CurrentItem) all
            // return at once instead of rebuilding views.
            this.IsInDisposing = true;
            base.Dispose(disposing);
            for (int _i = this.ChildCount - 1; _i >= 0; _i--)
            {
                this.RemoveViewAt(0);
                System.GC.Collect();
            }

            // The selected items are unsubscribed here because OnSelectedItemsChanged returns
            // early while disposing. Setting SelectedItems to null afterwards does not detach the
            // handler.
            this.UnWireEvents();
            this.Nodes = null;
            this.Adapter = null;

            if (this.View != null)
            {
                this.View.Dispose();
                this.View = null;
            }

            if (this.SelectedItems != null)
            {
                this.SelectedItems = null;
            }

            this.SelectedItem = null;
            this.CurrentItem = null;

            if (this.SelectionController != null)
            {
                this.SelectionController.Dispose();
                this.SelectionController = null;
            }

            if (this.TreeNodeContainer != null)
            {
                this.TreeNodeContainer.Dispose();
                this.TreeNodeContainer = null;
            }

            if (this.LayoutManager != null)
            {
                this.LayoutManager.Dispose();
                this.LayoutManager = null;
            }

            if (this.ItemGenerator != null)
            {
                this.ItemGenerator.Dispose();
                this.ItemGenerator = null;
            }

            this.ExtendedScrollView = null;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // A new container and scroll view are created on every attach, because detaching
            // clears and removes the previous ones.
            this.InitializeContainer();
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // The realized items and child views are dropped on detach. IsViewLoaded is reset so
            // the next attach and measure rebuild them.
            this.LayoutManager.UnLoadTreeViewItems();
            this.TreeNodeContainer.ClearChildren();
            TreeViewHelper.RemoveChildrens(this.ExtendedScrollView, false);
            TreeViewHelper.RemoveChildrens(this, false);
            this.IsViewLoaded = false;
        }

        /// <summary>
        /// When this view is reattached to a window, this will be called to
        /// Calling start display layout we'll get this method when we are ready to show the tree view on the screen
        /// </summary>
        /// <param name="widthMeasureSpec">The width measure specification.</param>
        /// <param name="heightMeasureSpec">The height measure specification.</param>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The first measure after the control is attached marks the view as loaded and gives
            // the container its line size. Until then, most change handlers return without
            // touching the layout.
            if (!this.IsViewLoaded && this.TreeNodeContainer != null)
            {
                this.RefreshLayoutandView();
            }

            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <summary>
        /// Called from layout when this view should assign a size and position to each of its children.
        /// </summary> 
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {

            if (this.ExtendedScrollView != null)
            {
                this.ExtendedScrollView.Layout(0, 0, right - left, bottom - top);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// UpdateLineIndex
        /// </summary>
        /// <param name="action">Defines NotifyCollectionChangedAction</param>
        /// <param name="index">Defines the index</param>
        /// <param name="count">Defines the count</param>
        [SecuritySafeCritical]
        private void UpdateLineIndex(NotifyCollectionChangedAction action, int index, int count)
        {
            var rowHeights = this.TreeNodeContainer.RowHeights;
            // Updates are suspended so the removal or insertion is applied to the row-height lines
            // as one batch. The layout manager is told only after ResumeUpdates, so it always sees
            // row heights that already match the new count.
            rowHeights.SuspendUpdates();
            if (action == NotifyCollectionChangedAction.Add)
            {
                rowHeights.InsertLines(index, count);
            }
            else
            {
                // Removal is skipped when there are no lines yet, for example before the first
                // layout has set any row heights.
                if (rowHeights.LineCount > 0)
                {
                    rowHeights.RemoveLines(index, count);
                }
            }

            rowHeights.ResumeUpdates();
            // The layout manager shifts its own item indexes by the same action, index and count,
            // so the two stay aligned row for row.
            this.LayoutManager.ProcessCollectionChanged(action, index, count);
        }

        /// <summary>
        /// The method that will be invoked when tree view adapter property is changed.
        /// </summary>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        private void OnTreeViewAdapterChanged(TreeViewAdapter oldValue, TreeViewAdapter newValue)
        {
            // A null adapter is ignored, and so is any change while disposing.
            if (this.Adapter == null || this.IsInDisposing)
            {
                return;
            }

            if (newValue != null)
            {
                // The adapter keeps a back-reference to this control.
                newValue.TreeView = this;
            }
            
            if (this.ItemsSource != null)
            {
                if (this.View != null)
                {
                    // With an items source, the root is pointed back at the nodes generated from
                    // the source, and its cache is reset.
                    this.View.RootNode.RootNodes = this.View.Nodes;
                    this.View.RootNode.ResetCache = true;
                    this.View.RootNode.SetDirty();
                }
            }
            else
            {
                // Without an items source, existing root nodes win over Nodes. Otherwise the
                // current Nodes become the root's nodes.
                if (this.View.RootNode.RootNodes != null)
                {
                    this.Nodes = this.View.RootNode.RootNodes;
                }
                else
                {
                    this.View.RootNode.RootNodes = this.Nodes;
                    this.View.RootNode.ResetCache = true;
                    this.View.RootNode.SetDirty();
                }
            }

            // Before the first load only the data side is updated. The view is refreshed by the
            // first measure.
            if (!this.IsViewLoaded)
            {
                return;
            }

            this.RefreshLayoutandView();
            this.RefreshTreeView(true);
        }

        /// <summary>
        /// The method will be called when item height changed.
        /// </summary>
        /// <param name="oldValue">The old value for item height</param>
        /// <param name="newValue">The new value for item height</param>        
        private void OnItemHeightChanged(double oldValue, double newValue)
        {
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            // The new height is converted to pixels with the screen density, the same way as in
            // RefreshLayoutandView.
            this.TreeNodeContainer.SetDefaultLineSize(newValue * this.Density);
            this.LayoutManager.UpdateSelectedItems();
            TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
        }

        /// <summary>
        /// The method will be called when nodes collection changed.
        /// </summary>
        /// <param name="oldValue">The old collection value for nodes</param>
        /// <param name="newValue">The new collection value for nodes</param>
        private void OnNodesChanged(TreeViewNodeCollection oldValue, TreeViewNodeCollection newValue)
        {
            if (this.IsInDisposing)
            {
                return;
            }

            // An unbound view is built only when no items source is set. With a source, nodes come
            // from the bound view.
            if (this.ItemsSource == null)
            {
                this.CreateTreeUnboundCollectionView();
            }
        }

        /// <summary>
        /// The method will be called when TreeView indentation value changed.
        /// </summary>
        /// <param name="oldValue">The old value for indentation</param>
        /// <param name="newValue">The new value for indentation</param>
        private void OnIndentationChanged(double oldValue, double newValue)
        {
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            // Indentation changes the layout of every node, so node views are reset and selection
            // visuals are applied again.
            this.LayoutManager.ResetTreeViewItems(ItemType.Node, true);
            this.LayoutManager.UpdateSelectedItems();
            TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
        }

        /// <summary>
        /// This method will be invoked when the position of the expander is changed.
        /// </summary>
        /// <param name="oldValue">The old value for expander position</param>
        /// <param name="newValue">The new value for expander position</param>
        private void OnExpanderPositionChanged(ExpanderPosition oldValue, ExpanderPosition newValue)
        {
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            this.LayoutManager.ResetTreeViewItems(ItemType.Node, true);
            this.LayoutManager.UpdateSelectedItems();
            TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
        }

        /// <summary>
        /// The method will be called when expander width changed.
        /// </summary>
        /// <param name="oldValue">The old value for width of expander</param>
        /// <param name="newValue">The new value for width of expander</param>
        private void OnExpanderWidthChanged(double oldValue, double newValue)
        {
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            this.LayoutManager.ResetTreeViewItems(ItemType.Node, true);
            this.LayoutManager.UpdateSelectedItems();
            TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
        }

        /// <summary>
        /// The method will be called when the child property name changed.
        /// </summary>
        /// <param name="oldValue">The old child property name</param>
        /// <param name="newValue">The new child property name</param>
        private void OnChildPropertyChanged(string oldValue, string newValue)
        {
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            // Node items are reset, but the view is not rebuilt for the new child property.
            this.LayoutManager.ResetTreeViewItems(ItemType.Node, true);
            TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
        }

        /// <summary>
        /// The method will be called when the hierarchy property descriptors changed.
        /// </summary>
        /// <param name="oldValue">Defines oldValue</param>
        /// <param name="newValue">Defines newValue</param>
        private void OnHierarchyPropertyDescriptorsChanged(HierarchyPropertyDescriptors oldValue, HierarchyPropertyDescriptors newValue)
        {
            if (!this.IsViewLoaded || this.IsInDisposing)
            {
                return;
            }

            // Changing the descriptors rebuilds the bound view from the current source. Unbound
            // nodes are unaffected.
            if (this.ItemsSource != null)
            {
                this.CreateTreeCollectionView(this.ItemsSource);
            }
        }

        /// <summary>
        /// Delegate method called when whole row selection is changed
        /// </summary>
        /// <param name="oldValue">The old value for FullRowSelect</param>
        /// <param name="newValue">The new value for FullRowSelect</param>
        private void OnFullRowSelectChanged(bool oldValue, bool newValue)
        {
            // Only realized items with a selection need redrawing. Before the first load the value
            // is simply stored.
            if (!IsViewLoaded)
            {
                return;
            }
            if (this.SelectedItems.Count > 0)
            {
                this.LayoutManager.ResetTreeViewItems(ItemType.Node, false);
                this.LayoutManager.UpdateSelectedItems();
                TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
            }
        }

        /// <summary>
        /// The method will be called when the selected items collection changed.
        /// </summary>
        /// <param name="oldValue">Defines oldValue</param>
        /// <param name="newValue">Defines newValue</param>
        private void OnSelectedItemsChanged(ObservableCollection<object> oldValue, ObservableCollection<object> newValue)
        {
            if (this.IsInDisposing)
            {
                return;
            }

            // The handler moves from the old collection to the new one, so only the current
            // collection drives selection.
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= this.SelectedItemsCollectionChanged;
            }

            if (newValue == null)
            {
                return;
            }

            if (newValue != null)
            {
                newValue.CollectionChanged += this.SelectedItemsCollectionChanged;
            }

            // This logic added because when we setting multiple item source then we needs to change the current state of the 
            // selectedIndexes.
            if (this.SelectedItems.Count > 0)
            {
                // A collection that already has items is replayed as a Reset, so the controller
                // picks up selections that existed before it was attached.
                this.SelectedItemsCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Delegate method called when  CurrentItem is changed
        /// </summary>
        /// <param name="oldValue">The old value for current item</param>
        /// <param name="newValue">The new value for  current item</param>
        private void OnCurrentItemChanged(object oldValue, object newValue)
        {
            // Selection changes made before the controller exists, or while disposing, are not
            // forwarded.
            if (this.IsInDisposing || this.SelectionController == null)
            {
                return;
            }

            this.SelectionController.ProcessCurrentItemChanged(oldValue, newValue);
        }

        /// <summary>
        /// Delegate method called when SelectedItem is changed.
        /// </summary>
        /// <param name="oldValue">Defines old value for selecteditem</param>
        /// <param name="newValue">Defines new value for selecteditem</param>
        private void OnSelectedItemChanged(object oldValue, object newValue)
        {
            if (this.IsInDisposing || this.SelectionController == null)
            {
                return;
            }

            this.SelectionController.ProcessSelectedItemChanged(oldValue, newValue);
        }

        /// <summary>
        /// Delegate method called when selection background color is changed.
        /// </summary>
        /// <param name="oldValue">The old value for selection background color</param>
        /// <param name="newValue">The new value for selection background color</param>
        private void OnSelectionBackgroundColorChanged(object oldValue, object newValue)
        {
            if (!this.IsViewLoaded)
            {
                return;
            }

            this.LayoutManager.ResetTreeViewItems(ItemType.Node, false);
          
            // Items are reset even when nothing is selected, but selected items are updated only
            // when there are nodes and a selection.
            if (Nodes.Count > 0 && this.SelectedItems.Count > 0)
            {
                this.LayoutManager.UpdateSelectedItems();
                TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
            }
        }

        /// <summary>
        /// Delegate method called when selection foreground color is changed.
        /// </summary>
        /// <param name="oldValue">Defines old value for SelectionForegroundColor </param>
        /// <param name="newValue">Defines new value for SelectionForegroundColor </param>
        private void OnSelectionForegroundColorChanged(object oldValue, object newValue)
        {
            if (!this.IsViewLoaded)
            {
                return;
            }

            this.LayoutManager.ResetTreeViewItems(ItemType.Node, false);
            // The selected items are updated only when there are nodes, a selection and no items
            // source.
            if (Nodes.Count > 0 && this.SelectedItems.Count > 0 && ItemsSource == null)
            {
                this.LayoutManager.UpdateSelectedItems();
                TreeViewHelper.InvalidateForceLayout(this.TreeNodeContainer);
            }
        }

        /// <summary>
        /// The method will be called when the items source changed.
        /// </summary>
        /// <param name="oldValue">Defines oldValue</param>
        /// <param name="newValue">Defines newValue</param>
        private void OnItemsSourceChanged(object oldValue, object newValue)
        {
            if (this.IsInDisposing)
            {
                return;
            }

            // The field is already updated, so the view is built from the new source.
            this.CreateTreeCollectionView(this.ItemsSource);
        }
        /// <summary>
        /// ValidateLicenseKey
        /// </summary>
        private void ValidateLicenseKey()
        {
            if (!this.IsInEditMode)
            {
                // The check is skipped in the designer. A non-empty result is shown as a dialog,
                // which is posted to the main looper so that it appears after construction has
                // finished.
                string licenseType = Syncfusion.Licensing.FusionLicenseProvider.GetLicenseType(Syncfusion.Licensing.Platform.Android);
                if (!string.IsNullOrEmpty(licenseType))
                {
                    var mainHandler = new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper);
                    mainHandler.Post(() =>
                    {
                        ShowLicenseMessage(licenseType);
                    });                 
                }
            }
        }

        /// <summary>
        /// ShowLicenseMessage
        /// </summary>
        /// <param name="message">Defines message to be shown</param>
        private void ShowLicenseMessage(string message)
        {
            global::Android.App.AlertDialog alert = new global::Android.App.AlertDialog.Builder(base.Context).Create();
            alert.SetTitle("Syncfusion licensing");
            alert.SetMessage(message);
            alert.SetButton("OK", delegate (object sender, global::Android.Content.DialogClickEventArgs e)
            {
            });
            // The button's handler is empty, so OK only closes the dialog.
            alert.Show();
        }

        /// <summary>
        /// This method is used to initialize the properties to default value in TreeView
        /// </summary>
        private void InitializeTreeView()
        {
            // Order matters. The layout manager must exist before Nodes is set, because setting
            // Nodes builds the unbound view and resets the layout items. Nodes must be set before
            // Adapter, because the adapter change handler reads View.RootNode when there is no
            // ItemsSource.
            this.LayoutManager = new LinearLayout();
            this.SelectedItems = new ObservableCollection<object>();
            this.Nodes = new TreeViewNodeCollection(null);
            this.HierarchyPropertyDescriptors = new HierarchyPropertyDescriptors();
            this.Adapter = new TreeViewAdapter();
            this.ItemGenerator = new ItemGenerator(this);
            // The layout manager gets its owner only after the node collection and adapter are in
            // place.
            this.LayoutManager.TreeView = this;
            this.SelectionController = new SelectionController(this);
            this.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }

        /// <summary>
        /// This method is used to initialize the pan surface and ExtendedScrollView to default value in TreeView.
        /// </summary>
        private void InitializeContainer()
        {
            this.TreeNodeContainer = new TreeNodeContainer(this.Context);
            this.ExtendedScrollView = new ExtendedScrollView(this.Context);
            this.TreeNodeContainer.TreeViewLayoutManager = this.LayoutManager;
            this.TreeNodeContainer.TreeViewLayoutManager.TreeView = this;
            this.ExtendedScrollView.AddView(this.TreeNodeContainer);
            if (this.ExtendedScrollView != null && this.IndexOfChild(this.ExtendedScrollView) == -1)
            {
                this.AddView(this.ExtendedScrollView);
            }
        }

        /// <summary>
        /// This method is used to refresh the layout of the treeview when it is attached to the view window of the Android.
        /// </summary>
        private void RefreshLayoutandView()
        {
            // The flag is set first, so refreshes triggered from here on are no longer skipped.
            this.IsViewLoaded = true;
            this.TreeNodeContainer.TreeViewLayoutManager = this.LayoutManager;
            this.TreeNodeContainer.TreeViewLayoutManager.TreeView = this;
            this.TreeNodeContainer.TreeViewLayoutManager.ResetTreeViewItems();
            // ItemHeight is in density-independent units and is converted to pixels here. For
            // example, 40 at a density of 2.75 gives 110 pixels per row.
            this.TreeNodeContainer.SetDefaultLineSize(this.ItemHeight * this.Density);
        }

        /// <summary>
        /// Event triggered when there is a change in selecteditems
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Contains information about the current change</param>
        private void SelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.IsInDisposing || this.SelectionController == null)
            {
                return;
            }

            this.SelectionController.ProcessSelectedItemsCollectionChanged(e);
        }

        /// <summary>
        /// This method is used to Unwire the native and event handlers from the TreeView.
        /// </summary>
        private void UnWireEvents()
        {
            if (this.SelectedItems != null)
            {
                this.SelectedItems.CollectionChanged -= this.SelectedItemsCollectionChanged;
            }
        }

        /// <summary>
        /// Loads default designer view items of TreeView
        /// </summary>
        private void LoadDesignerView()
        {
            // Initializing Root Item Node with some child nodes            
            var grainsNode = new TreeViewNode() { Content = "Grains", IsExpanded = true };
            // This sample tree is used only in the designer. Nodes flagged as expanded show their
            // children in the preview.
            var cerealsNode = new TreeViewNode() { Content = "Cereals", IsExpanded = true };
            var oilseedsNode = new TreeViewNode() { Content = "Oil Seeds" };

            var barleyNode = new TreeViewNode() { Content = "Barley" };
            var riceNode = new TreeViewNode() { Content = "Rice" };
            var safflowerNode = new TreeViewNode() { Content = "Safflower" };

            var fruitsNode = new TreeViewNode() { Content = "Fruits", IsExpanded = true };
            var orangeNode = new TreeViewNode() { Content = "Orange" };
            var applesNode = new TreeViewNode() { Content = "Apples", IsExpanded = true };

            var vegetablesNode = new TreeViewNode() { Content = "Vegetables", IsExpanded = true };
            var rootVegetablesNode = new TreeViewNode() { Content = "Root vegetables", IsExpanded = true };
            var podtypesNode = new TreeViewNode() { Content = "Podded types" };

            var carrotNode = new TreeViewNode() { Content = "Carrot" };
            var potatoNode = new TreeViewNode() { Content = "Potato" };
            var peanutNode = new TreeViewNode() { Content = "Peanut" };
            var lentilNode = new TreeViewNode() { Content = "Lentil" };

            grainsNode.ChildNodes.Add(cerealsNode);
            grainsNode.ChildNodes.Add(oilseedsNode);
            cerealsNode.ChildNodes.Add(riceNode);
            cerealsNode.ChildNodes.Add(barleyNode);
            oilseedsNode.ChildNodes.Add(safflowerNode);
            fruitsNode.ChildNodes.Add(orangeNode);
            fruitsNode.ChildNodes.Add(applesNode);
            rootVegetablesNode.ChildNodes.Add(potatoNode);
            rootVegetablesNode.ChildNodes.Add(carrotNode);
            podtypesNode.ChildNodes.Add(peanutNode);
            podtypesNode.ChildNodes.Add(lentilNode);
            vegetablesNode.ChildNodes.Add(rootVegetablesNode);
            vegetablesNode.ChildNodes.Add(podtypesNode);
            this.Nodes.Add(grainsNode);
            this.Nodes.Add(fruitsNode);
            this.Nodes.Add(vegetablesNode);
        }

        /// <summary>
        ///  The method to validate the collapsed node with the given item
        /// </summary>
        /// <param name="nodes">Nodes to be validated</param>
        /// <param name="item">The item to be validated</param>
        private void ValidateCollapsedNode(TreeViewNodeCollection nodes, TreeViewNode item)
        {
            // The search is depth-first and compares nodes by reference. A match expands its
            // ancestors and stops the search at that level.
            foreach (var node in nodes)
            {
                if (node == item)
                {
                    this.ExpandParent(node);
                    return;
                }

                this.ValidateCollapsedNode(node.ChildNodes, item);
            }
        }

        /// <summary>
        ///  The method to validate the collapsed node with the given parent data object
        /// </summary>
        /// <param name="nodes">Nodes to be validated</param>
        /// <param name="dataObject">The dataobject to be validated</param>
        private void ValidateCollapsedNode(TreeViewNodeCollection nodes, object dataObject)
        {
            foreach (var node in nodes)
            {
                // Content is compared by reference, because both sides are typed as object.
                if (node.Content == dataObject)
                {
                    this.ExpandParent(node);
                    return;
                }

                this.ValidateCollapsedNode(node.ChildNodes, dataObject);
            }
        }

        /// <summary>
        /// Represents the method to expand the parent
        /// </summary>
        /// <param name="node">To expand the parent.</param>
        private void ExpandParent(TreeViewNode node)
        {
            if (node.ParentNode == null)
            {
                return;
            }

            // The climb stops at the first ancestor that is already expanded or reports no child
            // nodes. Setting IsExpanded goes through Node_PropertyChanged, which performs the
            // actual expansion.
            if (node.ParentNode.HasChildNodes && !node.ParentNode.IsExpanded)
            {
                node.ParentNode.IsExpanded = true;
                this.ExpandParent(node.ParentNode);
            }
        }
        #endregion
    }
}
