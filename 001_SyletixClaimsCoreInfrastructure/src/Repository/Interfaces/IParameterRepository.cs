/*
 * Parameter storage queried by a parameter type string: every parameter of that type as a list, or
 * the default one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface IParameterRepository
        : IBaseRepository<Parameter>
    {
        Task<List<Parameter>> GetAll(string parameterType);

        Task<Parameter> GetDefault(string parameterType);
    }
}
