/*
 * Carries the list of entities to choose from and the picking rules into EntityFinderViewModel,
 * which reads them once in its Prepare. The constructors differ only in which of Items,
 * SelectedItems, MultiSelect and AllowDuplicated they set; the other properties keep their
 * defaults unless set afterwards.
 */
using System;
using System.Collections.Generic;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.Common
{
    public class EntityFinderOptions
    {
        public IList<EntityDto> Items { get; set; }
        /// <summary>
        /// Starts as an empty list, but the constructors that take SelectedItems can set it to
        /// null, which Prepare treats as empty.
        /// </summary>
        public IList<EntityDto> SelectedItems { get; set; } = new List<EntityDto>();
        public Boolean AllowDuplicated { get; set; } 
        public Boolean MultiSelect { get; set; }
        /// <summary>
        /// While true, tapping an already-chosen entity in select mode removes it from the earlier
        /// choice instead of picking it again.
        /// </summary>
        public Boolean AllowUnselect { get; set;  } = true;
        public Boolean ShouldUseCallback { get; set; }
        public Action<IList<EntityDto>> Callback { get; set; }

        public EntityFinderOptions(IList<EntityDto> Items)
        {
            this.Items = Items;
        }


        public EntityFinderOptions(IList<EntityDto> Items, Boolean MultiSelect)
        {
            this.Items = Items;
            this.MultiSelect = MultiSelect;
        }

        public EntityFinderOptions(IList<EntityDto> Items, IList<EntityDto> SelectedItems)
        {
            this.Items = Items;
            this.SelectedItems = SelectedItems;
        }

        public EntityFinderOptions(IList<EntityDto> Items, IList<EntityDto> SelectedItems, Boolean MultiSelect)
        {
            this.Items = Items;
            this.SelectedItems = SelectedItems;
            this.MultiSelect = MultiSelect;
        }

        public EntityFinderOptions(IList<EntityDto> Items, IList<EntityDto> SelectedItems, Boolean MultiSelect , Boolean AllowDuplicated)
        {
            this.Items = Items;
            this.SelectedItems = SelectedItems;
            this.MultiSelect = MultiSelect;
            this.AllowDuplicated = AllowDuplicated;
        }

    }
}
