/*
 * Messenger message that carries only its sender and no payload.
 */
using MvvmCross.Plugin.Messenger;

namespace Syletix.Claims.Core.Infrastructure.Messaging
{
    public class RootTabMessage : MvxMessage
    {

        public RootTabMessage(object sender) : base(sender)
        {
        }
    }
}
