/*
 * User service covering login, sync with credentials and a force flag, fetching a UserDto, logout,
 * registration, and both refreshing and reading the login configuration.
 */
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IUserService : IBaseService
    {
        Task Login(string username, string password);
        Task Sync(string username, string password, bool forceSync);
        Task<UserDto> Get();
        Task Logout();
        Task Register(NewUserDto user);
        Task<LoginConfigurationDto> UpdateLoginConfiguration();
        Task<LoginConfigurationDto> GetLoginConfiguration();
    }
}
