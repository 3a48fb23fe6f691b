/*
 * Supplies work request vouchers in two ways. The report file comes as bytes straight from the
 * server, and the voucher record comes from the local repository and is mapped to a VoucherDto.
 * DownloadFromInternet needs a connection and a token, while GetById works entirely from local
 * data.
 */
using System.Net;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using Syletix.Claims.Core.Infrastructure.Support;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class VoucherService : BaseService, IVoucherService
    {
        private readonly IFileDownloadRepository _fileDownloadRepository;

        private readonly IWorkRequestVoucherRepository _workRequestVoucherRepository;
        
        private readonly IFileManagerService _fileManagerService;
        
        public VoucherService(IFileDownloadRepository fileDownloadRepository, IWorkRequestVoucherRepository workRequestVoucherRepository, IFileManagerService fileManagerService)
        {
            _fileDownloadRepository = fileDownloadRepository;
            _workRequestVoucherRepository = workRequestVoucherRepository;
            _fileManagerService = fileManagerService;
        }

        /// <summary>
        /// Returns the report bytes only on HTTP 200. Any other status code yields null rather than
        /// an exception, so callers must handle a null result. Without a connection it throws
        /// NoInternetConnectionException and sends no request.
        /// </summary>
        public async Task<byte[]> DownloadFromInternet(int id)
        {
            var hasInternetConnection = Utils.HasInternetConnection();
            if (hasInternetConnection)
            {
                byte[] data = null;
                var api = BuildRestClientService<IVoucherRestService>();
                var response = await api.DownloadVoucherReport(await GetToken(), id).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                }
                return data;
            }

            throw new NoInternetConnectionException();
}

        
        /// <summary>
        /// Reads the voucher from the local table and maps it; nothing is fetched from the server.
        /// </summary>
        public async Task<VoucherDto> GetById(int id)
        {
            var voucher = await _workRequestVoucherRepository.GetById(id).ConfigureAwait(false);
            return VoucherMapping.MapToDto(voucher);
        }
    }
}
