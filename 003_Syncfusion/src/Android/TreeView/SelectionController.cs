using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using Android.OS;
using Android.Views;
using Syncfusion.Android.TreeView.Control.Helpers;
using Syncfusion.Android.TreeView.Helpers;
using Syncfusion.TreeView.Engine;
using Graphics = Android.Graphics;

namespace Syncfusion.Android.TreeView
{
    /// <summary>
    /// SelectionController holds all the basic operations related to selection
    /// </summary>
    /// <remarks>
    /// SelectionController holds selection related base functionalities
    /// </remarks>
    /// \cond SyncfusionInternal
    [global::Android.Runtime.Preserve(AllMembers = true)]
    public class SelectionController : IDisposable
    {
        #region Fields

        /// <summary>
        /// flag to indicate whether isinselection is true or not.
        /// </summary>
        internal bool IsInSelection;

        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        protected internal SfTreeView TreeView;

        /// <summary>
        /// handler to handle the RaiseNodeExpanded event
        /// </summary>
        private Handler timer;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionController"/> class.
        /// </summary>
        /// <param name="treeView">SfTreeView instance</param>
        public SelectionController(SfTreeView treeView)
        {
            TreeView = treeView;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Dispose the selection controller and its associated objects.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Internal Methods

        internal void HandleTouchInteraction(TouchGesture gesture, TreeViewItemInfoBase itemInfo, Graphics.Point position, bool isExpanderView)
        {
            switch (gesture)
            {
                case TouchGesture.Tap:
                    {
                        // EXPANDER

                        if (isExpanderView && itemInfo.Node.HasChildNodes)
                        {
                            bool processSelection = ProcessExpanderInteraction(itemInfo.Node);
                            if (!processSelection)
                            {
                                return;
                            }
                        }

                        // EXPANDER

                        // EXPAND ON SELECTION

                        if (!isExpanderView && itemInfo.Node.HasChildNodes && TreeView.ExpandActionTarget == ExpandActionTarget.Node)
                        {
                            // Tapping the body of a node with ExpandActionTarget set to Node
                            // toggles the node and still selects it. Passing false leaves selected
                            // descendants in place when it collapses.
                            ProcessExpanderInteraction(itemInfo.Node, false);
                        }

                        // EXPAND ON SELECTION

                        // REFLECT EVENT

                        if (!TreeView.RaiseItemTapped(itemInfo.Node, position))
                        {
                            return;
                        }

                        // REFLECT EVENT

                        // SELECTION

                        if (itemInfo.ItemType == ItemType.Node
                            && TreeView.SelectionGesture == TouchGesture.Tap)
                        {
                            ProcessSelection(itemInfo);
                        }

                        // SELECTION
                        break;
                    }

                case TouchGesture.DoubleTap:
                    {
                        // REFLECT EVENT

                        if (!TreeView.RaiseItemDoubleTapped(itemInfo.Node, position))
                        {
                            return;
                        }

                        // REFLECT EVENT

                        // SELECTION

                        if (itemInfo.ItemType == ItemType.Node
                            && TreeView.SelectionGesture == TouchGesture.DoubleTap)
                        {
                            ProcessSelection(itemInfo);
                        }

                        // SELECTION
                        break;
                    }

                case TouchGesture.Hold:
                    {
                        // REFLECT EVENT

                        if (!TreeView.RaiseItemHolding(itemInfo.Node, position))
                        {
                            return;
                        }

                        // REFLECT EVENT

                        // SELECTION

                        if (itemInfo.ItemType == ItemType.Node
                            && TreeView.SelectionGesture == TouchGesture.Hold)
                        {
                            ProcessSelection(itemInfo);
                        }

                        // SELECTION
                        break;
                    }
            }
        }
        #endregion

        #region Selection Process

        internal bool ProcessExpanderInteraction(TreeViewNode treeViewNode, bool processselection = true)
        {
            if (treeViewNode.IsExpanded)
            {
                // RAISE NODE COLLAPSING EVENT

                if (!TreeView.RaiseNodeCollapsingEvent(treeViewNode))
                {
                    return false;
                }

                // RAISE NODE COLLAPSING EVENT

                // UPDATE SELECTED ITEMS COLLECTION

                if (processselection)
                {
                    // A collapse hides the whole subtree, so every selected descendant is
                    // deselected first. If the collapsed node is not selected itself, it is
                    // selected in their place, so the selection moves up to the visible parent.
                    List<object> itemstoremove = RemoveSelectedTreeNodeItems(treeViewNode);
                    if (itemstoremove.Count > 0)
                    {
                        object itemdata = ResolveTreeNodeContent(treeViewNode);
                        if (TreeView.SelectedItems.Contains(itemdata))
                        {
                            // Neither a forced layout nor a current item reset is asked for here,
                            // because CollapseNode rebuilds the visible rows straight after.
                            ProcessItemSelection(null, itemstoremove, false, false);
                        }
                        else
                        {
                            ProcessItemSelection(itemdata, itemstoremove, false, false);
                        }
                    }
                }

                // UPDATE SELECTED ITEMS COLLECTION

                // COLLAPSE NODE

                TreeView.CollapseNode(treeViewNode);
                if (TreeView.IsAnimationEnabled)
                    this.RaiseNodeCollapsedEventWithDelay(new TimeSpan(0, 0, 0, 0, 500), treeViewNode);
                else
                    TreeView.RaiseNodeCollapsedEvent(treeViewNode);
                // COLLAPSE NODE
            }
            else
            {
                // RAISE NODE EXPANDING EVENT

                if (!TreeView.RaiseNodeExpandingEvent(treeViewNode))
                {
                    return false;
                }

                // RAISE NODE EXPANDING EVENT

                // RAISE LOAD ON DEMAND EVENT

                if (!TreeView.CanRaiseLoadOnDemandEvent(treeViewNode))
                {
                    // EXPAND THE NODE

                    TreeView.ExpandNode(treeViewNode);
                    if (TreeView.IsAnimationEnabled)
                        this.RaiseNodeExpandedEventWithDelay(new TimeSpan(0, 0, 0, 0, 650), treeViewNode);
                    else
                        TreeView.RaiseNodeExpandedEvent(treeViewNode);
                }
                // EXPAND THE NODE

                // RAISE LOAD ON DEMAND EVENT
            }

            // Expansion and collapse never hand the tap on to selection, because this is always
            // false. The Tap case only goes on to the tapped event and selection when the expander
            // was not hit.
            return false;
        }

        internal void ProcessSelection(TreeViewItemInfoBase itemInfo, object itemdata = null)
        {
            if (TreeView.SelectionMode == SelectionMode.None)
            {
                return;
            }

            if (TreeView.SelectionMode == SelectionMode.Multiple)
            {
                ProcessMultipleSelection(itemInfo, itemdata);
            }
            else
            {
                ProcessSingleSelection(itemInfo, itemdata);
            }
        }

        internal void ProcessSingleSelection(TreeViewItemInfoBase itemInfo, object itemdata = null)
        {
            // select the processed node

            // RETRIEVE NODE

            itemdata = itemdata == null ? itemInfo.Node : itemdata;
            itemdata = ResolveTreeNodeContent(itemdata);
            // RETRIEVE NODE

            // NO SELECTED ITEMS

            if (TreeView.SelectedItems.Count == 0)
            {
                ProcessItemSelection(itemdata, null);
            }

            // NO SELECTED ITEMS

            // SELECTED ITEMS

            else if (TreeView.SelectedItems.Count == 1)
            {
                // CLICKED ON THE SAME ITEM

                if (TreeView.SelectedItems.Contains(itemdata))
                {
                    // Single mode keeps a tapped item selected. Only SingleDeselect goes on to
                    // clear the selection.
                    if (TreeView.SelectionMode == SelectionMode.Single)
                    {
                        return;
                    }

                    // UNSELECT ITEM IF NO OTHER ITEM IS SELECTED
                    ProcessItemSelection(null, itemdata);
                }

                // CLICKED ON THE SAME ITEM

                // CLICKED ON THE OTHER ITEM

                else
                {
                    // With one item selected, selecting another replaces it in a single changing
                    // and changed pair of events. This keeps the count at one in both Single and
                    // SingleDeselect modes.
                    ProcessItemSelection(itemdata, TreeView.SelectedItems[TreeView.SelectedItems.Count - 1]);
                }

                // CLICKED ON THE OTHER ITEM
            }

            // SELECTED ITEMS
        }

        internal void ProcessMultipleSelection(TreeViewItemInfoBase itemInfo, object itemdata = null)
        {
            // BASED ON THE HIT TEST INFO, UPDATE THE TREEVIEWITEMINFO

            itemdata = itemdata == null ? itemInfo.Node : itemdata;
            itemdata = ResolveTreeNodeContent(itemdata);

            // BASED ON THE HIT TEST INFO, UPDATE THE TREEVIEWITEMINFO

            // PROCESS SELECTION

            if (TreeView.SelectedItems.Contains(itemdata))
            {
                ProcessItemSelection(null, itemdata, true, true);
            }
            else
            {
                ProcessItemSelection(itemdata, null);
            }

            // PROCESS SELECTION
        }

        internal void ProcessItemSelection(object addedItem, object removedItem, bool needtoforcelayout = true, bool needtoresetcurrentitem = false)
        {
            // RAISE SELECTION CHANGING EVENT

            List<object> addeditems = new List<object>(), removeditems = new List<object>();
            // Either argument may be a List<object> passed as a batch, a single item, or null. A
            // list given in is used as it stands and is not copied.
            List<object> addeditemscollection = (addedItem as List<object>);
            List<object> removeditemscollection = (removedItem as List<object>);

            if (addeditemscollection != null)
            {
                addeditems = addeditemscollection;
            }
            else if (addedItem != null)
            {
                addeditems.Add(addedItem);
            }

            if (removeditemscollection != null)
            {
                removeditems = removeditemscollection;
            }
            else if (removedItem != null)
            {
                removeditems.Add(removedItem);
            }

            // A handler that cancels the changing event stops everything. The collection, the
            // properties, the layout and the changed event are all left untouched.
            if (!TreeView.RaiseSelectionChangingEvent(addeditems, removeditems))
            {
                return;
            }

            // RAISE SELECTION CHANGING EVENT

            // UPDATE COLLECTION & SET SELECTED ITEMS

            IsInSelection = true;
            for (int i = 0; i < addeditems.Count; i++)
            {
                object item = addeditems[i];
                // The row is refreshed before the item is added or removed. Items that were
                // removed are refreshed too, so their rows drop the selected look.
                TreeView.LayoutManager.RefreshTreeViewItem(item);
                TreeView.SelectedItems.Add(item);
            }

            for (int i = 0; i < removeditems.Count; i++)
            {
                object item = removeditems[i];
                TreeView.LayoutManager.RefreshTreeViewItem(item);
                TreeView.SelectedItems.Remove(item);
            }

            // UPDATE COLLECTION & SET SELECTED ITEMS

            // ANIMATION ON SELECTED VIEW

            for (int i = 0; i < addeditems.Count; i++)
            {
                var item = TreeView.LayoutManager.GetItemInfo(addeditems[i]);
                if (item != null && item.Element != null)
                {
                    var selectedView = TreeView.FullRowSelect ? item.Element : item.TreeNodeView.ContentView;
                    AnimateSelectedItem(selectedView, item);
                }
            }

            // ANIMATION ON SELECTED VIEW

            // UPDATE SELECTED ITEM PROPERTY

            UpdateSelectionProperties(true, needtoresetcurrentitem);

            // UPDATE SELECTED ITEM PROPERTY

            // INVALIDATE REMAINING ITEMS

            if (needtoforcelayout)
            {
                TreeView.TreeNodeContainer.InvalidateForceLayout();
            }

            // The flag is cleared before SelectionChanged is raised. Selection changes made by
            // handlers of that event are then processed in full.
            IsInSelection = false;

            // INVALIDATE REMAINING ITEMS

            // RAISE SELECTION CHANGED EVENT

            TreeView.RaiseSelectionChangedEvent(addeditems, removeditems);

            // RAISE SELECTION CHANGED EVENT
        }

        /// <summary>
        /// Process the selection based on the property changes
        /// </summary>
        /// <param name="oldValue">old selection value</param>
        /// <param name="newValue">new selection value</param>
        /// <param name="isSelectedItem">is SelectedItem Property?</param>
        internal void ProcessSelectionPropertiesChanged(object oldValue, object newValue, bool isSelectedItem)
        {
            // Setting IsInSelection here keeps UpdateSelectionProperties from sending the
            // CurrentItem or SelectedItem change back into this method.
            IsInSelection = true;

            // CLEAN PREVIOUS DATA IN SINGLE SELECTION MODES

            if (TreeView.SelectionMode == SelectionMode.Single
                || TreeView.SelectionMode == SelectionMode.SingleDeselect)
            {
                // In the single modes the old value is cleared only when it is actually in the
                // collection. This means a stale old value leaves any existing selection as it is.
                if (TreeView.SelectedItems.Contains(oldValue))
                {
                    TreeView.LayoutManager.RefreshTreeViewItem(oldValue);
                    TreeView.SelectedItems.Clear();
                }
            }

            // CLEAN PREVIOUS DATA IN SINGLE SELECTION MODES

            // SET SELECTED ITEM IN COLLECTION
            if (newValue != null)
            {
                TreeView.LayoutManager.RefreshTreeViewItem(newValue);

                if (isSelectedItem)
                {
                    // A SelectedItem value is inserted at index 0, because
                    // UpdateSelectionProperties reads SelectedItem from the first entry and
                    // CurrentItem from the last. For example, with SelectedItems [A, B] in
                    // Multiple mode, setting SelectedItem to C gives [C, A, B], so SelectedItem is
                    // C and CurrentItem is B.
                    TreeView.SelectedItems.Insert(0, newValue);
                }
                else
                {
                    TreeView.SelectedItems.Add(newValue);
                }
            }

            // SET SELECTED ITEM IN COLLECTION

            // UPDATE SELECTED ITEM PROPERTY

            UpdateSelectionProperties();

            // UPDATE SELECTED ITEM PROPERTY
            IsInSelection = false;

            // INVALIDATE REMAINING ITEMS
            if (TreeView.TreeNodeContainer != null)
            {
                TreeView.TreeNodeContainer.InvalidateForceLayout();
            }
        }

        /// <summary>
        /// Process the selection based on the CurrentItem property changed
        /// </summary>
        /// <param name="oldValue">old currentitem value</param>
        /// <param name="newValue">new currentitem value</param>
        internal void ProcessCurrentItemChanged(object oldValue, object newValue)
        {
            SelectionMode selectionMode = TreeView.SelectionMode;
            if (!IsInSelection)
            {
                ProcessSelectionPropertiesChanged(oldValue, newValue, false);
            }

            // In Multiple mode CurrentItem can move without changing the selection, so the new
            // current row is redrawn to show its current state.
            if (newValue != null && selectionMode == SelectionMode.Multiple)
            {
                TreeView.LayoutManager.RefreshTreeViewItem(newValue);
            }
        }

        /// <summary>
        /// Process the selection based on the SelectedItem property changed
        /// </summary>
        /// <param name="oldValue">old selecteditem value</param>
        /// <param name="newValue">new selecteditem value</param>
        internal void ProcessSelectedItemChanged(object oldValue, object newValue)
        {
            if (!IsInSelection)
            {
                ProcessSelectionPropertiesChanged(oldValue, newValue, true);
            }
        }

        /// <summary>
        /// This adds only the nodes of the given level, not their descendants, and it does not
        /// raise the selection events. Rows are reset in one pass after all items have been added.
        /// </summary>
        internal void SelectAll(TopLevelNode topLevelNode)
        {
            IsInSelection = true;
            for (int i = 0; i < topLevelNode.Count; i++)
            {
                TreeViewNode node = topLevelNode[i];
                // SelectedItems holds data objects when ItemsSource is set and TreeViewNode
                // instances when it is not. ResolveTreeNodeContent follows the same rule.
                object nodeData = (TreeView.ItemsSource == null) ? node : node.Content;
                TreeView.SelectedItems.Add(nodeData);
                nodeData = null;
                node = null;
            }

            UpdateSelectionProperties();
            TreeView.LayoutManager.ResetTreeViewItems(ItemType.Node, false);
            IsInSelection = false;
            TreeView.TreeNodeContainer.InvalidateForceLayout();
        }

        /// <summary>
        /// SelectedItem always follows the first entry and CurrentItem follows the last. When the
        /// selection is empty, both are set to null.
        /// </summary>
        internal void UpdateSelectionProperties(bool canFocusTreeView = false, bool resetCurrentItem = false, object currentitem = null)
        {
            int selectedItemsCount = TreeView.SelectedItems.Count;

            // NO item is select. unselect all property

            if (selectedItemsCount <= 0)
            {
                TreeView.CurrentItem = null;
                TreeView.SelectedItem = null;
            }

            // NO item is select. unselect all property
            else
            {
                // UPDATE LAST SELECTED ITEM

                object lastselecteditem = TreeView.SelectedItems[selectedItemsCount - 1];
                TreeView.CurrentItem = lastselecteditem;

                // UPDATE LAST SELECTED ITEM

                // UPDATE FIRST SELECTED ITEM

                object firstselecteditem = TreeView.SelectedItems[0];
                // SelectedItem is assigned only when it differs, so no property change is raised
                // when the first item has not moved.
                if (TreeView.SelectedItem != firstselecteditem)
                {
                    TreeView.SelectedItem = firstselecteditem;
                }

                // UPDATE FIRST SELECTED ITEM
            }
        }

        /// <summary>
        /// This runs only when SelectedItems is changed from outside this class. The whole state is
        /// rebuilt from the collection, not from the event arguments.
        /// </summary>
        protected internal virtual void ProcessSelectedItemsCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            {
                if (!IsInSelection)
                {
                    IsInSelection = true;
                    UpdateSelectionProperties();
                    TreeView.LayoutManager.ResetTreeViewItems(ItemType.Node, false);
                    TreeView.RefreshTreeNodeContainer();
                    IsInSelection = false;
                }
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Dispose the object based on the parameter
        /// </summary>
        /// <param name="disposing"><c>true</c> dispose the object; else  <c>false</c>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                /*cleanup managed resources*/
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }

                // Dropping the tree view reference means any delayed expand or collapse callback
                // still posted finds it null and raises nothing.
                TreeView = null;
            }
        }

        #endregion

        #region Animation On Selected View
        /// <summary>
        /// This is the hook for subclasses that animate a newly selected row. It receives the whole
        /// row when FullRowSelect is set and only the content view otherwise. The base version does
        /// nothing.
        /// </summary>
        protected virtual void AnimateSelectedItem(ViewGroup selectedView, TreeViewItemInfoBase itemInfo)
        {
        }
        #endregion

        #region Node Expanded Delay

        /// <summary>
        /// This collects the selected items from every descendant, depth first. A child's own
        /// descendants come before the child in the list. The node passed in is not included.
        /// </summary>
        List<object> RemoveSelectedTreeNodeItems(TreeViewNode treeViewNode)
        {
            List<object> itemsToRemove = new List<object>();
            for (int j = 0; j < treeViewNode.ChildNodes.Count; j++)
            {
                TreeViewNode childnode = treeViewNode.ChildNodes[j];
                if (childnode.HasChildNodes)
                {
                    List<object> childItemsToRemove = RemoveSelectedTreeNodeItems(childnode);
                    for (int i = 0; i < childItemsToRemove.Count; i++)
                    {
                        itemsToRemove.Add(childItemsToRemove[i]);
                    }

                    object itemdata = ResolveTreeNodeContent(childnode);
                    if (TreeView.SelectedItems != null && TreeView.SelectedItems.Contains(itemdata))
                    {
                        itemsToRemove.Add(itemdata);
                    }
                }
                else
                {
                    object itemdata = ResolveTreeNodeContent(childnode);
                    if (TreeView.SelectedItems != null && TreeView.SelectedItems.Contains(itemdata))
                    {
                        itemsToRemove.Add(itemdata);
                    }
                }
            }

            return itemsToRemove;
        }

        object ResolveTreeNodeContent(object itemdata)
        {
            if (itemdata == null)
            {
                return null;
            }

            // With an empty root the value is returned unchanged. Otherwise a value that matches
            // no node resolves to null, and callers then treat it as nothing to select.
            if (TreeView.View.RootNode.Count == 0)
            {
                return itemdata;
            }

            TreeViewNode resolvedtreeviewnode = TreeView.View.RootNode.GetNode(itemdata, false);

            if (resolvedtreeviewnode == null)
            {
                return null;
            }

            return (TreeView.ItemsSource != null) ? resolvedtreeviewnode.Content : resolvedtreeviewnode;
        }

        /// <summary>
        /// The delay lets the expand animation play out before the event is raised. Any callback
        /// already posted is not cancelled and still fires, so two quick toggles raise both events.
        /// </summary>
        private void RaiseNodeExpandedEventWithDelay(TimeSpan interval, TreeViewNode treeViewNode)
        {
            if (timer != null)
            {
                timer = null;
            }

            timer = new Handler(global::Android.OS.Looper.MainLooper);
            timer.PostDelayed(() =>
            {
                if (TreeView != null)
                    TreeView.RaiseNodeExpandedEvent(treeViewNode);
            }, (long)interval.TotalMilliseconds);
        }

        /// <summary>
        /// The collapse delay is 500 ms, shorter than the 650 ms used for expanding.
        /// </summary>
        private void RaiseNodeCollapsedEventWithDelay(TimeSpan interval, TreeViewNode treeViewNode)
        {
            if (timer != null)
            {
                timer = null;
            }

            timer = new Handler(global::Android.OS.Looper.MainLooper);
            timer.PostDelayed(() =>
            {
                if (TreeView != null)
                    TreeView.RaiseNodeCollapsedEvent(treeViewNode);
            }, (long)interval.TotalMilliseconds);
        }

        #endregion
    }
}
/// \endcond
