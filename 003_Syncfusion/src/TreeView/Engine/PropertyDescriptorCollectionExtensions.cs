namespace Syncfusion.TreeView.Engine
{
    using System.ComponentModel;

    /// <summary>
    /// Reads and writes a property of an object by name through its property descriptors.
    /// </summary>
    internal static class PropertyDescriptorCollectionExtensions
    {
        /// <summary>
        /// Reads the named property of a component.
        /// </summary>
        /// <param name="properties">The property descriptors of the component's type.</param>
        /// <param name="component">The object to read.</param>
        /// <param name="propertyName">The property name (case-sensitive).</param>
        /// <returns>The value; null when there is no such property.</returns>
        public static object GetValue(this PropertyDescriptorCollection properties, object component, string propertyName)
        {
            var property = Find(properties, component, propertyName);
            return property == null ? null : property.GetValue(component);
        }

        /// <summary>
        /// Writes the named property of a component.
        /// </summary>
        /// <param name="properties">The property descriptors of the component's type.</param>
        /// <param name="component">The object to write.</param>
        /// <param name="value">The value to write.</param>
        /// <param name="propertyName">The property name (case-sensitive).</param>
        /// <returns>True when the value was written; false for a missing or read-only
        /// property.</returns>
        public static bool SetValue(this PropertyDescriptorCollection properties, object component, object value, string propertyName)
        {
            var property = Find(properties, component, propertyName);
            if (property == null || property.IsReadOnly)
            {
                return false;
            }

            property.SetValue(component, value);
            return true;
        }

        private static PropertyDescriptor Find(PropertyDescriptorCollection properties, object component, string propertyName)
        {
            if (properties == null || component == null || string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            return properties.Find(propertyName, false);
        }
    }
}
