namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Class that provides enumeration functionality for <see cref="TreeViewNodeCollection"/>
    /// </summary>
    internal class TreeNodesEnumerator : IEnumerator<TreeViewNode>, IDisposable
    {
        /// <summary>
        /// TreeView Node traversal helper instance.
        /// </summary>
        private TreeNodesTraversalHelper helper;

        /// <summary>
        /// TreeView Node current instance.
        /// </summary>
        private TreeViewNode current;

        /// <summary>
        /// TreeView Node next instance.
        /// </summary>
        private TreeViewNode next;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeNodesEnumerator"/> class.
        /// </summary>
        /// <param name="nodes">TreeView nodes collection.</param>
        public TreeNodesEnumerator(TreeViewNodeCollection nodes)
        {
            RootNodes = nodes;
            helper = new TreeNodesTraversalHelper(this.RootNodes);
            // An empty root collection leaves next as null, so the first MoveNext returns false.
            if (nodes.Count == 0)
            {
                next = null;
            }
            else
            {
                next = nodes.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the root nodes.
        /// </summary>
        /// <value>The root nodes.</value>
        public TreeViewNodeCollection RootNodes { get; private set; }

        /// <summary>
        /// Gets the element in the collection at the current position of the enumerator.
        /// </summary>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        /// </returns>
        public TreeViewNode Current
        {
            get
            {
                // Delegates to the non-generic Current, so both return the same node, or null
                // before the first MoveNext.
                return (this as IEnumerator).Current as TreeViewNode;
            }
        }

        /// <summary>
        /// Gets the current element in the collection. 
        /// </summary>
        /// <returns>The current element in the collection.</returns>
        object IEnumerator.Current
        {
            get
            {
                return this.current;
            }
        }

        /// <summary>
        /// Releases all resources used.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        /// <returns>
        /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        /// </returns>
        public bool MoveNext()
        {
            if (this.next == null)
            {
                return false;
            }

            this.current = this.next;
            // Looks ahead one node so that MoveNext can tell the end of the walk by a null next.
            this.next = this.helper.GetNext(this.next);
            return true;
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Reset()
        {
            this.next = this.RootNodes.FirstOrDefault();
            this.current = null;
        }

        /// <summary>
        /// Dispose the tree view node.
        /// </summary>
        /// <param name="isDisposing">Represents the status of disposing</param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                this.helper.Dispose();
                this.helper = null;
                this.current = null;
                this.RootNodes = null;
                this.next = null;
            }
        }
    }
}
