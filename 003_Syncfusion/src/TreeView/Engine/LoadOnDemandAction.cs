// The load-on-demand step lives in namespace Syncfusion, not Syncfusion.TreeView.Engine: the
// control's files import both System and Syncfusion.TreeView.Engine, where a second type named
// Action would be ambiguous with System.Action (CS0104). From namespace Syncfusion.Android.TreeView
// the enclosing namespace Syncfusion is searched before the imported ones, so `Action` there
// names this enum.
namespace Syncfusion
{
    /// <summary>
    /// The step of a load-on-demand request.
    /// </summary>
    public enum Action
    {
        /// <summary>
        /// The handler is asked whether the node has child nodes.
        /// </summary>
        RequestStatus,

        /// <summary>
        /// The handler is asked to populate the node's child nodes.
        /// </summary>
        PopulateNodes
    }
}
