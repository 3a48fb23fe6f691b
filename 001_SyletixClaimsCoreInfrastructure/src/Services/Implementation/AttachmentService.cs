/*
 * Returns an attachment's metadata together with its bytes, checking a local file cache before
 * going to the server. Download reads the attachment record and looks up a cached FileDownload by
 * the attachment id. On a cache hit, it reads the cached file through the file manager. On a miss,
 * it fetches the bytes from the attachment REST service, writes them to disk and records the new
 * path. Synchronize is not supported by this service.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models.Attachment;
using Syletix.Claims.Core.Infrastructure.Support;
using Refit;
using System;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
	public class AttachmentService : BaseService, IAttachmentService
	{
		private readonly IAttachmentRepository _attachmentRepository;
		private readonly IFileDownloadRepository _fileDownloadRepository;
		private readonly IFileManagerService _fileManagerService;

		public AttachmentService(IAttachmentRepository attachmentRepository, IFileDownloadRepository fileDownloadRepository,
			IFileManagerService fileManagerService)
		{
			_attachmentRepository = attachmentRepository;
			_fileDownloadRepository = fileDownloadRepository;
			_fileManagerService = fileManagerService;
		}

		public override Task<bool> Synchronize(bool forceSync, CurrentlySyncing currentlySyncing = null)
		{
			throw new NotSupportedException();
		}

		public async Task<AttachmentDto> Download(int id)
		{
			var attachment = (await _attachmentRepository.GetById(id)).MapToDto();

			// The cache is keyed by the record's AttachmentId, not by the id passed to Download,
			// and is looked up under DownloadType.Attachment.
			var file = await _fileDownloadRepository.GetById(attachment.AttachmentId, DownloadType.Attachment);

			if (file == null)
			{
				var data = await DownloadFromInternet(attachment.AttachmentId);
				// A download the server refused is neither written nor recorded, so the next call
				// tries again.
				if (data == null)
					return attachment;

				file = new FileDownload
				{
					Id = attachment.AttachmentId,
					Name = attachment.Name,
					Path = await _fileManagerService.Write(attachment.Name, data)
				};

				await _fileDownloadRepository.Insert(file);

				attachment.Data = data;
			}
			else
			{
				try
				{
					attachment.Data = await _fileManagerService.Read(file.Path);
				}
				catch (System.IO.FileNotFoundException)
				{
					attachment.Data = await DownloadFromInternet(attachment.AttachmentId);
					await _fileManagerService.Write(attachment.Name, attachment.Data);
				}
			}

			attachment.FilePath = file.Path;

			return attachment;
		}

		private async Task<byte[]> DownloadFromInternet(int id)
		{

			// Returns null for any status other than 200 OK, which Download treats as nothing to
			// cache; with no connection it throws NoInternetConnectionException instead of
			// returning.
			if (Utils.HasInternetConnection())
			{
				byte[] data = null;
				
				var restClient = RestService.For<IAttachmentRestService>(GetApiURL());

				var response = await restClient.Download(await GetToken(), id);
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					data = await response.Content.ReadAsByteArrayAsync();
				}

				return data;
			}

			throw new NoInternetConnectionException();
		}
	}
}
