namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    /// <summary>
    /// Reads and writes members of dynamic objects (ExpandoObject, DynamicObject and other
    /// <see cref="IDynamicMetaObjectProvider"/> implementations) by name, as TypeDescriptor does
    /// for ordinary objects.
    /// </summary>
    internal class DynamicHelper
    {
        /// <summary>
        /// Tells whether objects of a type resolve their members at run time.
        /// </summary>
        /// <param name="type">The type of the object.</param>
        /// <returns>True for a type that implements <see cref="IDynamicMetaObjectProvider"/>.</returns>
        public static bool CheckIsDynamicObject(Type type)
        {
            return type != null && typeof(IDynamicMetaObjectProvider).IsAssignableFrom(type);
        }

        /// <summary>
        /// Reads a member of a dynamic object.
        /// </summary>
        /// <param name="data">The dynamic object.</param>
        /// <param name="memberName">The member name.</param>
        /// <returns>The value; null when the object has no such member.</returns>
        public object GetValue(object data, string memberName)
        {
            if (data == null || string.IsNullOrEmpty(memberName))
            {
                return null;
            }

            // ExpandoObject and other dictionary-backed objects are read without the binder.
            var dictionary = data as IDictionary<string, object>;
            if (dictionary != null)
            {
                object value;
                return dictionary.TryGetValue(memberName, out value) ? value : null;
            }

            var binder = Binder.GetMember(
                CSharpBinderFlags.None,
                memberName,
                typeof(DynamicHelper),
                new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) });
            var site = CallSite<Func<CallSite, object, object>>.Create(binder);
            try
            {
                return site.Target(site, data);
            }
            catch (RuntimeBinderException)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes a member of a dynamic object.
        /// </summary>
        /// <param name="data">The dynamic object.</param>
        /// <param name="memberName">The member name.</param>
        /// <param name="value">The value to write.</param>
        /// <returns>True when the value was written.</returns>
        public bool SetValue(object data, string memberName, object value)
        {
            if (data == null || string.IsNullOrEmpty(memberName))
            {
                return false;
            }

            var dictionary = data as IDictionary<string, object>;
            if (dictionary != null)
            {
                dictionary[memberName] = value;
                return true;
            }

            var binder = Binder.SetMember(
                CSharpBinderFlags.None,
                memberName,
                typeof(DynamicHelper),
                new[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                });
            var site = CallSite<Func<CallSite, object, object, object>>.Create(binder);
            try
            {
                site.Target(site, data, value);
                return true;
            }
            catch (RuntimeBinderException)
            {
                return false;
            }
        }
    }
}
