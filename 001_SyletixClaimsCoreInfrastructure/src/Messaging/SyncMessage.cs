/*
 * Messenger message that reports how a sync ended: whether it succeeded, whether it was forced,
 * and which service type it concerns, if any.
 */
using MvvmCross.Plugin.Messenger;
using System;

namespace Syletix.Claims.Core.Infrastructure.Messaging
{
    public class SyncMessage : MvxMessage
    {
        /// <summary>
        /// The service argument is optional, so Service stays null unless a type is passed.
        /// </summary>
        public SyncMessage(object sender, bool success, bool forced, Type service = null) : base(sender)
        {
            Successfully = success;
            Forced = forced;
            Service = service;
        }

        public bool Successfully { get; private set; }

        public bool Forced { get; private set; }

        public Type Service { get; private set; }
    }
}
