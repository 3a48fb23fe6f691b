using System;
namespace Syncfusion.TreeView.Engine
{
    using System.Collections.Generic;

    /// <summary>
    /// Specify the type of the child element and its relation with the parent element.
    /// </summary>
    public class HierarchyPropertyDescriptors : List<HierarchyPropertyDescriptor>
    {       
    }

    /// <summary>
    /// Specify the type of the child element and its relation with the parent element.
    /// </summary>
    public class HierarchyPropertyDescriptor
    {
        /// <summary>
        /// Gets or sets the type of the Source that apply in child node.
        /// </summary>
        public Type TargetType {get;set;}
        
        /// <summary>
        /// Gets or sets the name of the child property of child type
        /// </summary>
        public string ChildPropertyName {get;set;}
    }
}
