/*
 * Manages the signed-in user's data on the device. Login and Sync both fetch the user profile from
 * the server and replace the local user, layout, label, mobile configuration, permission, system
 * configuration and login configuration tables with it. Get reassembles the stored rows into a
 * UserDto. Logout empties the local repositories, notifies the server when online, and resets
 * Preferences and the stored password. Register, UpdateLoginConfiguration and
 * GetLoginConfiguration cover account creation and the login settings.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Services;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using Syletix.Claims.Core.Infrastructure.Support;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class UserService : BaseService, IUserService
    {
        private readonly IUserRepository _userRepository;

        private readonly IUserLayoutRepository _userLayoutRepository;

        private readonly ILabelRepository _labelRepository;

        private readonly IMobileConfigurationRepository _mobileConfigurationRepository;

        private readonly IPermissionRepository _permissionRepository;

        private readonly ISystemConfigurationRepository _systemConfigurationRepository;

        /// <summary>
        /// This repository and the others down to _workRequestAlarmRepository are used only by
        /// Logout, which empties them. The sync does not write to them.
        /// </summary>
        private readonly IAssetRepository _assetRepository;

        private readonly IAttachmentRepository _attachmentRepository;

        private readonly IFileDownloadRepository _fileDownloadRepository;

        private readonly INotifiedRepository _notifiedRepository;

        private readonly IParameterRepository _parameterRepository;

        private readonly IStaffRepository _staffRepository;

        private readonly IWorkRequestRepository _workRequestRepository;

        private readonly IFieldConfigurationRepository _fieldConfigurationRepository;

        private readonly ICategoryRepository _categoryRepository;

        private readonly ICategoryDetailRepository _categoryDetailRepository;
        
        private readonly IWorkRequestAlarmRepository _workRequestAlarmRepository;
        
        private readonly ILoginConfigurationRepository _loginConfigurationRepository;
        
        public UserService(IUserRepository userRepository, IUserLayoutRepository userLayoutRepository,
            ILabelRepository labelRepository, IPermissionRepository permissionRepository, IMobileConfigurationRepository mobileConfigurationRepository, ISystemConfigurationRepository systemConfigurationRepository, IAssetRepository assetRepository, IAttachmentRepository attachmentRepository, IFileDownloadRepository fileDownloadRepository, INotifiedRepository notifiedRepository, IParameterRepository parameterRepository, IStaffRepository staffRepository, IWorkRequestRepository workRequestRepository, IFieldConfigurationRepository fieldConfigurationRepository, ICategoryRepository categoryRepository, ICategoryDetailRepository  categoryDetailRepository, IWorkRequestAlarmRepository workRequestAlarmRepository, ILoginConfigurationRepository loginConfigurationRepository)
        {
            _userRepository = userRepository;
            _userLayoutRepository = userLayoutRepository;
            _labelRepository = labelRepository;
            _mobileConfigurationRepository = mobileConfigurationRepository;
            _permissionRepository = permissionRepository;
            _systemConfigurationRepository = systemConfigurationRepository;
            _assetRepository = assetRepository;
            _attachmentRepository = attachmentRepository;
            _fileDownloadRepository = fileDownloadRepository;
            _notifiedRepository = notifiedRepository;
            _parameterRepository = parameterRepository;
            _staffRepository = staffRepository;
            _workRequestRepository = workRequestRepository;
            _fieldConfigurationRepository = fieldConfigurationRepository;
            _categoryRepository = categoryRepository;
            _categoryDetailRepository = categoryDetailRepository;
            _workRequestAlarmRepository = workRequestAlarmRepository;
            _loginConfigurationRepository = loginConfigurationRepository;
        }

        /// <summary>
        /// Reads the five tables that SyncInternal writes and merges them through UserMapping. The
        /// reads run one after another, not in parallel.
        /// </summary>
        public async Task<UserDto> Get()
        {   
            var userDomain = await _userRepository.Get().ConfigureAwait(false);
            var userLayoutDomain = await _userLayoutRepository.GetAll().ConfigureAwait(false);
            var userPermissions = await _permissionRepository.GetAll().ConfigureAwait(false);
            var mobileOperations = await _mobileConfigurationRepository.GetAll().ConfigureAwait(false);
            var systemConfigurations = await _systemConfigurationRepository.GetAll().ConfigureAwait(false);
            
            return UserMapping.MapToDto(userDomain, userLayoutDomain, userPermissions, mobileOperations, systemConfigurations);
        }

        /// <summary>
        /// Login goes through the audit endpoint and always forces the sync, because SyncInternal's
        /// forceSync defaults to true.
        /// </summary>
        public async Task Login(string username, string password)
        {
            await SyncInternal(username,  password, true);
        }


        /// <summary>
        /// Sync uses the plain get endpoint and passes the caller's forceSync on to ExecuteService.
        /// </summary>
        public async Task Sync(string username, string password, bool forceSync)
        {
            await SyncInternal(username, password, false, forceSync);
        }

        /// <summary>
        /// The whole body runs inside ExecuteService in Synchronization mode. The auditApi flag
        /// selects the endpoint, and the 30 passed to the client builder applies to both endpoints.
        /// </summary>
        private async Task SyncInternal(string username, string password, bool auditApi, bool forceSync = true)
        {
            await ExecuteService<bool>(async () =>
            {
                // The token is obtained with the given credentials before the profile request,
                // because both endpoints take it as an argument.
                var token = await GetToken(username, password).ConfigureAwait(false);
                var api = BuildRestClientService<IUserRestService>(30);
                UserGetDto user;
                if (auditApi)
                {
                    user = await api.Login(token, GetCurrentUserId()).ConfigureAwait(false);
                }
                else
                {
                    user = await api.Get(token, GetCurrentUserId()).ConfigureAwait(false);
                }

                // A null profile, or an Id of zero or less, is treated as a rejected login.
                // InvalidGrantException is thrown before any table is cleared, so the stored data
                // stays as it was and no sync time is recorded.
                if (user != null && user.Id > 0)
                {
                    //Usuario
                    await _userRepository.RemoveAll();
                    // Each block here and below empties a table and then refills it from the
                    // profile. The blocks run in sequence, so an exception partway through leaves
                    // the earlier tables replaced, possibly the current one empty, and the later
                    // ones as they were.
                    var userDomain = UserMapping.MapToDomain(user);
                    await _userRepository.Insert(userDomain);

                    //Layout
                    await _userLayoutRepository.RemoveAll();
                    // Layout, MobileConfiguration, Permissions and SystemConfiguration are mapped
                    // element by element. A null list on the profile makes Select throw
                    // ArgumentNullException at that block.
                    await _userLayoutRepository.InsertList(user.Layout.Select(l => LayoutMapping.MapToUserLayoutDomain(l)));

                    //Etiquetas
                    await _labelRepository.RemoveAll();
                    await _labelRepository.Insert(LabelMapping.MapToDomain(user.LabelConfiguration));
                    
                    //MobileOperation
                    await _mobileConfigurationRepository.RemoveAll();
                    await _mobileConfigurationRepository.InsertList(user.MobileConfiguration.Select(op => MobileConfigurationMapping.MapToDomain(op)));

                    //Permisos
                    await _permissionRepository.RemoveAll();
                    await _permissionRepository.InsertList(user.Permissions.Select(p => PermissionMapping.MapToDomain(p)));
                    
                    //Configuración de sistema
                    await _systemConfigurationRepository.RemoveAll();
                    await _systemConfigurationRepository.InsertList(user.SystemConfiguration.Select(x => SystemConfigurationMapping.MapToDomain(x)));
                    
                    //Login configuration
                    await _loginConfigurationRepository.RemoveAll(); 
                    // Only the RegisterUser flag is copied from the profile's login configuration.
                    await _loginConfigurationRepository.Insert(new LoginConfiguration { RegisterUser = user.LoginConfiguration.RegisterUser });

                }
                else
                {
                    throw new InvalidGrantException();
                }
                // Records the sync time under the runtime class name in ddMMyyyyHHmmss form. This
                // line is reached only after every table has been rewritten.
                Preferences.Set(GetType().Name, DateTime.Now.ToString("ddMMyyyyHHmmss", System.Globalization.CultureInfo.InvariantCulture));
                return true;
            }, ServiceExecutionMode.Synchronization, forceSync);
        }

        /// <summary>
        /// Clears local data first, then attempts the server logout, and finally resets
        /// Preferences. An exception from the server call still propagates to the caller, but only
        /// after that reset.
        /// </summary>
        public async Task Logout()
        {
            // The seventeen RemoveAll calls start together and are awaited as one. The login
            // configuration table is not among them, so it survives logout. If any call faults,
            // the exception leaves Logout here, before the try, and the Preferences reset is
            // skipped.
            await Task.WhenAll(new Task[]
            {
                _userRepository.RemoveAll(),
                _userLayoutRepository.RemoveAll(),
                _labelRepository.RemoveAll(),
                _mobileConfigurationRepository.RemoveAll(),
                _permissionRepository.RemoveAll(),
                _systemConfigurationRepository.RemoveAll(),
                
                //Solicitudes
                _assetRepository.RemoveAll(),
                _attachmentRepository.RemoveAll(),
                _fileDownloadRepository.RemoveAll(),
                _notifiedRepository.RemoveAll(),
                _parameterRepository.RemoveAll(),
                _staffRepository.RemoveAll(),
                _workRequestRepository.RemoveAll(),
                _fieldConfigurationRepository.RemoveAll(),
                _categoryRepository.RemoveAll(),
                _categoryDetailRepository.RemoveAll(),
                _workRequestAlarmRepository.RemoveAll()
            });
            // Without a connection the server is not notified, and only the local reset happens.
            var hasInternetConnection = Utils.HasInternetConnection();
            try
            {
                if (hasInternetConnection)
                {
                    // Uses the stored username and password, which the Preferences.Clear in the
                    // finally block has not yet removed. This call must stay ahead of that block.
                    var token = await GetToken(Preferences.Get("username", ""), await GetStoredPassword());
 
                    var api = BuildRestClientService<IUserRestService>(30);
                    await api.Logout(token, GetCurrentUserId());
                }          
            }
            finally
            {
                // Keeps the server address across logout so the app does not need setup again, then
                // sets the first-run flags for the next sign-in. This runs even when the server
                // logout fails, so no credentials survive it.
                var apiUrl = Preferences.Get("apiUrl", null);            
                // Clear also drops the cached token, its expiry, the user id and the username, so
                // the next GetToken has to log in again.
                Preferences.Clear();
                SecureStorage.Remove("password");
                Preferences.Set("apiUrl", apiUrl);
                Preferences.Set("configured", true);
                Preferences.Set("firstLogin", true);
                Preferences.Set("firstNavigate", true);
            }
        }

        /// <summary>
        /// Performs the same password lookup and one-time move from Preferences to SecureStorage as
        /// the copies in the other services.
        /// </summary>
        private static async Task<string> GetStoredPassword()
        {
            var password = await SecureStorage.GetAsync("password");
            if (password == null && Preferences.ContainsKey("password"))
            {
                password = Preferences.Get("password", "");
                await SecureStorage.SetAsync("password", password);
                Preferences.Remove("password");
            }
            return password ?? "";
        }

        /// <summary>
        /// Registration sends no token and uses the client builder's default timeout instead of the
        /// 30 passed for the sync calls. A response with Success false becomes a BusinessException
        /// carrying the server's message.
        /// </summary>
        public async Task Register(NewUserDto user)
        {
            var api = BuildRestClientService<IUserRestService>();
            var response = await api.Register(UserMapping.MapToNewUserPostDto(user)).ConfigureAwait(false);

            if (!response.Success)
            {
                throw new BusinessException(response.Message);
            }
        }

        /// <summary>
        /// Fetches the server's login settings, replaces the single local row, and returns the same
        /// flag. GetLoginConfiguration reads the value stored here afterwards.
        /// </summary>
        public async Task<Models.System.LoginConfigurationDto> UpdateLoginConfiguration()
        {
            var api = BuildRestClientService<IUserRestService>();
            var loginConfigurationResult = await api.GetLoginConfiguration().ConfigureAwait(false);
            await _loginConfigurationRepository.RemoveAll();
            await _loginConfigurationRepository.Insert(new LoginConfiguration { RegisterUser = loginConfigurationResult.RegisterUser });
            return new Models.System.LoginConfigurationDto
            {
                RegisterUser = loginConfigurationResult.RegisterUser
            };
        }

        /// <summary>
        /// Reads only the local row written by UpdateLoginConfiguration or SyncInternal, without
        /// calling the server.
        /// </summary>
        public async Task<Models.System.LoginConfigurationDto> GetLoginConfiguration()
        {
            var loginConfigurationResult = await _loginConfigurationRepository.Get().ConfigureAwait(false);
            return new Models.System.LoginConfigurationDto
            {
                RegisterUser = loginConfigurationResult.RegisterUser
            };
        }
    }
}
