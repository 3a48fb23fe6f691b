namespace Syncfusion.TreeView.Engine
{
    using System;    
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents the static class that contains all the extension methods.
    /// </summary>
    internal static class EnumerableExtensions
    {
        /// <summary>
        /// Performs the specified action on each element of the System.Collections.Generic.IEnumerable.
        /// </summary>
        /// <param name="items">Collection to iterate.</param>
        /// <param name="action">The System.Action delegate to perform on each element of the System.Collections.Generic.IEnumerable.</param>
        /// <typeparam name="T">Takes type of collection as paarmeter.</typeparam>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            // Both arguments are checked before iteration starts, so nothing runs when either is
            // null. An exception from the action ends the loop at that item.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}
