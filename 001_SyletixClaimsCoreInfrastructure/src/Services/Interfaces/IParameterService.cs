/*
 * Parameter service mirroring the parameter repository's queries but returning ParameterDto: all
 * of a type, or that type's default.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IParameterService : IBaseService
    {
        Task<List<ParameterDto>> GetAll(string parameterType);

        Task<ParameterDto> GetDefault(string parameterType);
    }
}
