/*
 * Declares a sealed, logic-free marker attribute for types, members, delegates and events,
 * carrying two boolean flags for code that reads it.
 */
namespace Syletix.Claims.Core.RefitInternalGenerated {
    /// <summary>
    /// AllowMultiple and Inherited keep their defaults, so it applies at most once per target and
    /// is inherited by derived classes.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.AttributeUsage(
        global::System.AttributeTargets.Class | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Delegate | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Event |
        global::System.AttributeTargets.Field | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Struct)]
    sealed class PreserveAttribute : global::System.Attribute {
        /// <summary>
        /// Plain public fields can be set as named arguments, e.g. [Preserve(AllMembers = true)];
        /// both default to false.
        /// </summary>
        public bool AllMembers;
        public bool Conditional;
    }
}
#pragma warning restore
