/*
 * Field configuration service keyed either by menu option or by category Guid, returning all
 * fields or one field; unlike the repository layer it takes the OptionMenu and Option enums
 * instead of ints.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IFieldConfigurationService : IBaseService
    {
        Task<IList<FieldConfigurationDto>> GetByOptionMenu(OptionMenu optionMenu);

        Task<FieldConfigurationDto> GetFieldByOptionMenu(OptionMenu optionMenu, Option field);

        Task<IList<FieldConfigurationDto>> GetByCategoryId(Guid categoryId);

        Task<FieldConfigurationDto> GetFieldByCategoryId(Guid categoryId, Option field);
    }
}
