/*
 * Reads or writes a named property on a data object, using DynamicHelper when the object's runtime
 * type counts as dynamic and TypeDescriptor property descriptors for any other type.
 */
namespace Syncfusion.TreeView.Engine
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Reviewed. Suppression is OK here.")]
    internal class TreeViewCollectionHelper
    {
        internal static object GetValue(object data, string propertyName)
        {
            // The branch is chosen from the runtime type on every call, so data must not be null.
            if (DynamicHelper.CheckIsDynamicObject(data.GetType()))
            {
                // A new DynamicHelper is created for each read.
                return new DynamicHelper().GetValue(data, propertyName);
            }
            else
            {
                var properties = TypeDescriptor.GetProperties(data.GetType());
                return properties.GetValue(data, propertyName);
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        internal static bool SetValue(object data, string propertyName, object value)
        {
            if (DynamicHelper.CheckIsDynamicObject(data.GetType()))
            {
                return new DynamicHelper().SetValue(data, propertyName, value);
            }
            else
            {
                var properties = TypeDescriptor.GetProperties(data.GetType());
                // This call takes the value before the property name, the reverse of
                // DynamicHelper.SetValue above.
                return properties.SetValue(data, value, propertyName);
            }
        }
    }
}
