/*
 * Flattens a work request into a list-row view model that implements IListItem. From a few stored
 * fields it derives display text, a one-letter status with a matching color, and swipe and
 * selection flags. State and StateColor test the same conditions in the same order, so a change to
 * one must be mirrored in the other or the letter and color will disagree.
 */
using System;
using System.Drawing;
using Syletix.Claims.Core.FwkMobile.Support;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    public class WorkRequestListItem : IListItem
    {
        public int Id { get; set; }

        public Guid Guid { get; set; }

        public int Number { get; set; }

        /// <summary>
        /// Non-positive numbers show the localized New text; Number 42 renders as the localized Num
        /// text, a space, then 42.
        /// </summary>
        public string NumberString => Number <= 0 
            ? AppResources.New 
            : $"{AppResources.Num} {Number}";

        public int? WorkOrderId { get; set; }

        public bool HasClosedWorkOrder { get; set; }

        public DateTime CreatedDate { get; set; }

        public string Date => CreatedDate.ToShortRelativeFormat();

        public string Requester { get; set; }

        public string Asset { get; set; }

        public string AssetKey { get; set; }

        private string _urgencyLevel;
        public string UrgencyLevel 
        {
            // A null or empty backing value reads back as the localized NotAssigned text, so this
            // getter never returns null or empty.
            get => string.IsNullOrEmpty(_urgencyLevel) 
                ? AppResources.NotAssigned
                : _urgencyLevel;

            set => _urgencyLevel = value;   
        }

        public string Details { get; set; }

        public bool ShowDetails => !string.IsNullOrEmpty(Details);

        public bool? Accordance { get; set; }

        public bool ToAuthorize { get; set; }

        public string Category { get; set; }

        public string AssociatedVoucherType { get; set; }

        /// <summary>
        /// The first match wins, starting from N. An open work order without accordance gives O, a
        /// work order with any accordance value gives F, a closed work order without accordance
        /// gives P, and otherwise a synchronized item gives S. Example: WorkOrderId 5,
        /// HasClosedWorkOrder true and Accordance null fail the first two tests and yield P.
        /// </summary>
        public string State
        {
            get
            {
                var state = "N";

                if (WorkOrderId.HasValue && !HasClosedWorkOrder && !Accordance.HasValue) state = "O";

                else if (WorkOrderId.HasValue && Accordance.HasValue) state = "F";

                else if (HasClosedWorkOrder && !Accordance.HasValue) state = "P";

                else if (SynchronizationState.Equals(SynchronizationState.Synchronized)) state = "S";

                return state;
            }
        }

        public Color StateColor
        {
            get
            {

                // This starting color is the fallback kept when no branch below matches, the same
                // case in which State returns N.
                var color = Color.FromArgb(241, 99, 100);

                if (WorkOrderId.HasValue && !HasClosedWorkOrder && !Accordance.HasValue)
                    color = Color.FromArgb(32, 147, 205);

                else if (WorkOrderId.HasValue && Accordance.HasValue) color = Color.FromArgb(33, 116, 156);

                else if (HasClosedWorkOrder && !Accordance.HasValue)
                    color = Color.FromArgb(255, 167, 81);

                else if (SynchronizationState.Equals(SynchronizationState.Synchronized))
                    color = Color.FromArgb(103, 191, 116);

                return color;
            }
        }

        public string AdministrativeState { get; set; }

        public bool? CanCreateWorkOrder { get; set; }

        public SynchronizationState SynchronizationState { get; set; }

        /// <summary>
        /// True only when there is no work order and the voucher type is empty or equals ASC,
        /// compared ignoring case. The empty setter discards assignments, so the value is always
        /// computed.
        /// </summary>
        public bool CanBeSwiped
        {
            get => !WorkOrderId.HasValue &&
                   (String.IsNullOrEmpty(AssociatedVoucherType) || String.Compare(AssociatedVoucherType, "ASC", true) == 0);
            set { }
        }

        public bool Selected { get; set; }

        public bool CurrentlySelected { get; set; }

        /// <summary>
        /// Selection uses the same work-order test as swiping but does not look at the voucher
        /// type.
        /// </summary>
        public bool CanBeSelected => !this.WorkOrderId.HasValue; 
    }
}
