/*
 * Event-argument types the tree view raises for selection changes, taps, double taps, holds,
 * loading, load on demand and node size queries. Their data properties have internal setters, so
 * only the library fills them in. Handlers answer only through the few public setters, such as
 * Handled, Height and HasChildNodes, and the selection-changing args also carry the settable
 * Cancel inherited from CancelEventArgs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Android.Graphics;
using Android.Runtime;

using Syncfusion.TreeView.Engine;

namespace Syncfusion.Android.TreeView
{
    /// <summary>
    /// Provides data for the <see cref="SfTreeView.SelectionChanging"/> event.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ItemSelectionChangingEventArgs : CancelEventArgs
    {
        public ItemSelectionChangingEventArgs()
        {
        }

        /// <summary>
        /// Internal setter: handlers can read these lists but cannot replace them.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public IList<object> AddedItems { get; internal set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public IList<object> RemovedItems { get; internal set; }
    }

    /// <summary>
    /// Provides data for the <see cref="SfTreeView.SelectionChanged"/> event.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public ItemSelectionChangedEventArgs()
        {
        }

        /// <summary>
        /// Same shape as the changing args, but with no Cancel, since this type derives from
        /// EventArgs and not CancelEventArgs.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public IList<object> AddedItems { get; internal set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public IList<object> RemovedItems { get; internal set; }
    }

    /// <summary>
    /// Provides data for the <see cref="SfTreeView.ItemTapped"/> event.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs()
        {
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public TreeViewNode Node { get; internal set; }

        /// <summary>
        /// This is Android.Graphics.Point, as imported in this file, not the System.Drawing type.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public Point Position { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether the event is handled or not.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Provides data for the <see cref="SfTreeView.ItemDoubleTapped"/> event.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ItemDoubleTappedEventArgs : EventArgs
    {
        public ItemDoubleTappedEventArgs()
        {
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public TreeViewNode Node { get; internal set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public Point Position { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether the event is handled or not.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Provides data for the <see cref="SfTreeView.ItemHolding"/> event.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ItemHoldingEventArgs : EventArgs
    {
        public ItemHoldingEventArgs()
        {
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public TreeViewNode Node { get; internal set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public Point Position { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether the event is handled or not.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Carries no data; the event itself is the signal.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TreeViewLoadedEventArgs : EventArgs
    {
        public TreeViewLoadedEventArgs()
        {
        }
    }

    /// <summary>
    /// The library fills in the node being loaded and an Action; HasChildNodes is the one value a
    /// handler can set.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class LoadOnDemandEventArgs : EventArgs
    {
        public LoadOnDemandEventArgs()
        {
        }

        public TreeViewNode Node { get; internal set; }

        public Action Action { get; internal set; }

        public bool HasChildNodes { get; set; }
    }

    /// <summary>
    /// Created by LayoutBase.QueryNodeSize with the row's current height; a Height written back by
    /// a handler is used only when the handler also sets Handled to true.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class QueryNodeSizeEventArgs : EventArgs
    {
        public QueryNodeSizeEventArgs()
        {
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public TreeViewNode Node { get; internal set; }

        public double Height { get; set; }

        public bool Handled { get; set; }

        /// <summary>
        /// The row being sized, set by LayoutBase.QueryNodeSize and hidden from handlers.
        /// </summary>
        internal TreeViewItemInfoBase TreeNodeInfo { get; set; }

        /// <summary>
        /// Lets a handler ask the row for its own computed height through CalculateHeight; it
        /// depends on TreeNodeInfo, which LayoutBase.QueryNodeSize supplies.
        /// </summary>
        public double GetActualNodeHeight()
        {
            return TreeNodeInfo.CalculateHeight();
        }
    }
}
