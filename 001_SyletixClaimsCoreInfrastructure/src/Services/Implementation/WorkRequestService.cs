using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Services;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Notification;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Attachment;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    /// <summary>
    /// Keeps the work requests in the local store: the lists and counts of each stage, one whole
    /// request, and the changes made on the device, which stay unsynchronized until the next
    /// synchronization sends them and replaces the local copy with the server's list.
    /// </summary>
    public class WorkRequestService : BaseService, IWorkRequestService
    {
        private readonly IWorkRequestRepository _workRequestRepository;
        private readonly IWorkRequestAlarmRepository _workRequestAlarmRepository;
        private readonly IWorkRequestVoucherRepository _workRequestVoucherRepository;
        private readonly IWorkRequestStateRepository _workRequestStateRepository;
        private readonly IWorkRequestAccordanceRepository _workRequestAccordanceRepository;
        private readonly IAttachmentRepository _attachmentRepository;
        private readonly ICustomFieldRepository _customFieldRepository;
        private readonly INotifiedRepository _notifiedRepository;
        private readonly ICategoryService _categoryService;
        private readonly ILabelService _labelService;
        private readonly INotificationService _notificationService;
        private readonly SemaphoreSlim _synchronizing = new SemaphoreSlim(1, 1);

        public WorkRequestService(IWorkRequestRepository workRequestRepository,
            IWorkRequestAlarmRepository workRequestAlarmRepository,
            IWorkRequestVoucherRepository workRequestVoucherRepository,
            IWorkRequestStateRepository workRequestStateRepository,
            IWorkRequestAccordanceRepository workRequestAccordanceRepository,
            IAttachmentRepository attachmentRepository,
            ICustomFieldRepository customFieldRepository,
            INotifiedRepository notifiedRepository,
            ICategoryService categoryService,
            ILabelService labelService,
            INotificationService notificationService)
        {
            _workRequestRepository = workRequestRepository;
            _workRequestAlarmRepository = workRequestAlarmRepository;
            _workRequestVoucherRepository = workRequestVoucherRepository;
            _workRequestStateRepository = workRequestStateRepository;
            _workRequestAccordanceRepository = workRequestAccordanceRepository;
            _attachmentRepository = attachmentRepository;
            _customFieldRepository = customFieldRepository;
            _notifiedRepository = notifiedRepository;
            _categoryService = categoryService;
            _labelService = labelService;
            _notificationService = notificationService;
        }

        /// <summary>
        /// Sends the local changes in one batch, then replaces the synchronized rows and their
        /// child rows with the server's list. A request whose own result reports a failure stays
        /// unsynchronized, keeps its local rows and is sent again next time; the failure messages
        /// become this service's last error. The timers, the worker and a refresh each start one,
        /// so one run at a time goes through, and a later one starts from what the earlier stored.
        /// </summary>
        public override async Task<bool> Synchronize(bool forceSync, CurrentlySyncing currentlySyncing = null)
        {
            await _synchronizing.WaitAsync();
            try
            {
                return await Run(forceSync);
            }
            finally
            {
                _synchronizing.Release();
            }
        }

        private async Task<bool> Run(bool forceSync)
        {
            return await ExecuteService(async () =>
            {
                var restService = BuildRestClientService<IWorkRequestRestService>();
                var token = await GetToken();

                var failures = new List<string>();

                var unsynchronized = await _workRequestRepository.GetAllUnsynchronized();
                if (unsynchronized.Count > 0)
                {
                    var postDtos = new List<WorkRequestPostDto>();
                    var sentAttachments = new List<List<Repository.Domain.Attachment>>();

                    foreach (var workRequest in unsynchronized)
                    {
                        // Only unsent attachments carry their data; the others are on the server.
                        var attachments = (await _attachmentRepository.GetAllByEntity(workRequest.Id, (int)AttachmentTypeId.WorkRequest))
                            .Where(a => a.State != SynchronizationState.Synchronized).ToList();

                        // Only vouchers decided on the device are sent.
                        var vouchers = (await _workRequestVoucherRepository.GetByWorkRequestId(workRequest.Id))
                            .Where(v => v.State != SynchronizationState.Synchronized).ToList();

                        postDtos.Add(workRequest.MapToPostDto(
                            await _customFieldRepository.GetByEntityId((int)OptionMenu.WorkRequest, workRequest.Id),
                            attachments,
                            await _workRequestAlarmRepository.GetByWorkRequestId(workRequest.Id),
                            vouchers,
                            await _workRequestAccordanceRepository.GetByWorkRequestId(workRequest.Id)));

                        sentAttachments.Add(attachments);
                    }

                    var results = await restService.Save(token, postDtos);

                    // The server answers one result per request, in the order sent.
                    for (var i = 0; i < unsynchronized.Count; i++)
                    {
                        var result = results?.ElementAtOrDefault(i);
                        if (result != null && !result.Success)
                        {
                            failures.Add(result.Message);
                            continue;
                        }

                        // A sent request and its sent attachments count as synchronized, so the
                        // replacement below drops them and the server's copies take their place.
                        unsynchronized[i].State = SynchronizationState.Synchronized;
                        await _workRequestRepository.Update(unsynchronized[i]);

                        foreach (var attachment in sentAttachments[i])
                        {
                            attachment.State = SynchronizationState.Synchronized;
                        }
                        await _attachmentRepository.UpdateList(sentAttachments[i]);
                    }
                }

                // Fetched before anything is removed, so a failed download leaves the local data
                // in place.
                var workRequests = await restService.GetAll(token);

                // Requests still holding local changes keep their own rows; the server's copy of
                // them is not stored until they are sent.
                var pending = (await _workRequestRepository.GetAllUnsynchronized()).Select(w => w.Id).ToList();
                var downloaded = workRequests.Where(w => !pending.Contains(w.Id)).ToList();

                await _workRequestRepository.RemoveAllSynchronized();
                await _workRequestRepository.InsertList(downloaded.Select(w => w.MapToDomain()));

                await _customFieldRepository.RemoveAll(pending, OptionMenu.WorkRequest);
                await _customFieldRepository.InsertList(downloaded.SelectMany(w => w.CustomFields ?? Enumerable.Empty<Models.CustomField.CustomFieldGetDto>()).Select(c => c.MapToDomain()));

                // Every synchronized attachment is removed, those of pending requests too, so the
                // server's attachments of every request are stored again.
                await _attachmentRepository.RemoveAllSynchronizedByEntityType((int)AttachmentTypeId.WorkRequest);
                await _attachmentRepository.InsertList(workRequests.SelectMany(w => w.Attachments ?? Enumerable.Empty<AttachmentGetDto>()).Select(a => a.MapToDomain()));

                await _workRequestVoucherRepository.RemoveAll(pending);
                await _workRequestVoucherRepository.InsertList(downloaded.SelectMany(w => w.Vouchers ?? Enumerable.Empty<VoucherGetDto>()).Select(v => v.MapToDomain()));

                await _workRequestAlarmRepository.RemoveAll(pending);
                await _workRequestAlarmRepository.InsertList(downloaded.SelectMany(w => w.Alarms ?? Enumerable.Empty<WorkRequestAlarmGetDto>()).Select(a => a.MapToDomain()));

                await _workRequestStateRepository.RemoveAll(pending);
                await _workRequestStateRepository.InsertList(downloaded.SelectMany(w => w.States ?? Enumerable.Empty<WorkRequestStateGetDto>()).Select(s => s.MapToDomain()));

                await _workRequestAccordanceRepository.RemoveList((await _workRequestAccordanceRepository.GetAll()).Where(a => !pending.Contains(a.WorkRequestId)).ToList());
                await _workRequestAccordanceRepository.InsertList(downloaded.SelectMany(w => w.Accordances ?? Enumerable.Empty<WorkRequestAccordanceGetDto>()).Select(a => a.MapToDomain()));

                // Requests above the last notified id are announced, lowest id first.
                var lastNotifiedId = await _notifiedRepository.GetLastNotifiedEntityId(typeof(WorkRequest));
                foreach (var workRequest in workRequests.Where(w => w.Id > lastNotifiedId).OrderBy(w => w.Id))
                {
                    await _notificationService.Send(new Shiny.Notifications.Notification
                    {
                        Title = AppResources.WorkRequest,
                        Message = $"{AppResources.WRAcronym} #{workRequest.Number}",
                        Payload = new Dictionary<string, string>
                        {
                            { "category", NotificationCategories.NewWorkRequest },
                            { "id", workRequest.Id.ToString() }
                        }
                    });

                    await _notifiedRepository.Insert(new Notified { Entity = typeof(WorkRequest).ToString(), EntityId = workRequest.Id });
                }

                if (failures.Count > 0)
                {
                    throw new BusinessException(string.Join(Environment.NewLine, failures));
                }

                return true;
            }, ServiceExecutionMode.Synchronization, forceSync);
        }

        /// <summary>
        /// Every request not deleted on the device.
        /// </summary>
        public async Task<List<WorkRequestListItem>> GetList()
        {
            return await ExecuteService(async () => await MapToListItems(await _workRequestRepository.GetAll()));
        }

        public async Task<List<WorkRequestListItem>> GetAllList()
        {
            return await ExecuteService(async () => await MapToListItems(await _workRequestRepository.GetAll()));
        }

        public async Task<int> GetAllCount()
        {
            return await ExecuteService(() => _workRequestRepository.GetAllCount());
        }

        public async Task<List<WorkRequestListItem>> GetPendingAccordanceList()
        {
            return await ExecuteService(async () => await MapToListItems(await _workRequestRepository.GetPendingAccordance()));
        }

        public async Task<int> GetPendingAccordanceCount()
        {
            return await ExecuteService(() => _workRequestRepository.GetPendingAccordanceCount());
        }

        public async Task<List<WorkRequestListItem>> GetInManagementList()
        {
            return await ExecuteService(async () => await MapToListItems(await _workRequestRepository.GetInManagement()));
        }

        public async Task<int> GetInManagementCount()
        {
            return await ExecuteService(() => _workRequestRepository.GetInManagementCount());
        }

        public async Task<List<WorkRequestListItem>> GetFinishedList()
        {
            return await ExecuteService(async () => await MapToListItems(await _workRequestRepository.GetFinished()));
        }

        public async Task<int> GetFinishedCount()
        {
            return await ExecuteService(() => _workRequestRepository.GetFinishedCount());
        }

        public async Task<List<WorkRequestListItem>> GetToAuthorizeList()
        {
            return await ExecuteService(async () => await MapToListItems(await _workRequestRepository.GetToAuthorize()));
        }

        public async Task<int> GetToAuthorizeCount()
        {
            return await ExecuteService(() => _workRequestRepository.GetToAuthorizeCount());
        }

        /// <summary>
        /// The whole request with its child lists, or null when it is not stored.
        /// </summary>
        public async Task<WorkRequestDto> GetById(int id)
        {
            return await ExecuteService(async () =>
            {
                var workRequest = await _workRequestRepository.GetById(id);
                if (workRequest == null)
                {
                    return null;
                }

                var labels = await _labelService.Get();

                var category = workRequest.CategoryId.HasValue ? await _categoryService.GetById(workRequest.CategoryId.Value) : null;

                var result = workRequest.MapToDto(
                    (await _attachmentRepository.GetAllByEntity(id, (int)AttachmentTypeId.WorkRequest)).Select(a => a.MapToDto()).ToList(),
                    (await _customFieldRepository.GetByEntityId((int)OptionMenu.WorkRequest, id)).Select(c => c.MapToDto()).ToList(),
                    (await _workRequestVoucherRepository.GetByWorkRequestId(id)).Select(v => v.MapToListItem()).ToList(),
                    category,
                    (await _workRequestAlarmRepository.GetByWorkRequestId(id)).Select(a => a.MapToDto()).ToList(),
                    (await _workRequestStateRepository.GetByWorkRequestId(id)).Select(s => s.MapToDto(labels)).ToList(),
                    (await _workRequestAccordanceRepository.GetByWorkRequestId(id)).Select(a => a.MapToDto()).ToList());

                // The request form takes the request's location from its asset when it saves, so
                // the asset carries the stored location.
                result.Asset.Layout = result.Layout;

                return result;
            });
        }

        /// <summary>
        /// Stores a new request as New under a new local id, or an edited one as Updated (one not
        /// sent yet stays New), together with its custom fields, its alarms and its attachments
        /// not sent yet.
        /// </summary>
        public async Task Save(WorkRequestDto workRequest)
        {
            await ExecuteService(async () =>
            {
                var entity = workRequest.MapToDomain();

                if (workRequest.IsNew)
                {
                    entity.Id = await _workRequestRepository.GetNewId();
                    entity.State = SynchronizationState.New;
                    await _workRequestRepository.Insert(entity);
                }
                else
                {
                    var stored = await _workRequestRepository.GetById(workRequest.Id);
                    entity.Guid = stored.Guid;
                    entity.State = stored.State == SynchronizationState.New ? SynchronizationState.New : SynchronizationState.Updated;
                    await _workRequestRepository.Update(entity);
                }

                await _customFieldRepository.RemoveByEntityId((int)OptionMenu.WorkRequest, entity.Id);
                await _customFieldRepository.InsertList(workRequest.CustomFields.Select(c => c.MapToDomain(OptionMenu.WorkRequest, entity.Id)));

                await _workRequestAlarmRepository.RemoveByWorkRequestId(entity.Id);
                await _workRequestAlarmRepository.InsertList(workRequest.Alarms.Select(a => a.MapToDomain(entity.Id)));

                // Attachments already on the server stay as they are; the unsent ones are
                // replaced by those the request holds now.
                var storedAttachments = await _attachmentRepository.GetAllByEntity(entity.Id, (int)AttachmentTypeId.WorkRequest);
                await _attachmentRepository.RemoveList(storedAttachments.Where(a => a.State != SynchronizationState.Synchronized).ToList());
                await _attachmentRepository.InsertList(workRequest.Attachments
                    .Where(a => a.Id == 0 || a.State != SynchronizationState.Synchronized)
                    .Select(a =>
                    {
                        var attachment = a.MapToDomain();
                        attachment.EntityId = entity.Id;
                        attachment.EntityTypeId = (int)AttachmentTypeId.WorkRequest;
                        attachment.State = SynchronizationState.New;
                        return attachment;
                    }));

                return true;
            });
        }

        /// <summary>
        /// Stores the general accordance on the request and one row per rated variable, and marks
        /// the request Updated.
        /// </summary>
        public async Task SetAccordance(int workRequestId, WorkRequestAccordanceDto generalAccordance, IList<WorkRequestAccordanceDto> accordance)
        {
            await ExecuteService(async () =>
            {
                var workRequest = await _workRequestRepository.GetById(workRequestId);

                workRequest.Accordance = generalAccordance.Accordance;
                workRequest.AccordanceRating = generalAccordance.Rating;
                workRequest.AccordanceTypeId = generalAccordance.Type?.Id;
                workRequest.AccordanceType = generalAccordance.Type?.Description;
                workRequest.AccordanceDetails = generalAccordance.Details;
                workRequest.State = workRequest.State == SynchronizationState.New ? SynchronizationState.New : SynchronizationState.Updated;
                await _workRequestRepository.Update(workRequest);

                await _workRequestAccordanceRepository.InsertList(accordance.Select(a => new WorkRequestAccordance
                {
                    WorkRequestId = workRequestId,
                    ConfigurationId = a.Configuration.Guid,
                    Rating = a.Rating,
                    Details = a.Details
                }));

                return true;
            });
        }

        /// <summary>
        /// Stores the authorization decision on the voucher and marks its request ChildUpdated,
        /// unless the request already holds other changes to send.
        /// </summary>
        public async Task SaveVoucher(VoucherDto voucherDto)
        {
            await ExecuteService(async () =>
            {
                var voucher = await _workRequestVoucherRepository.GetById(voucherDto.Id);

                voucher.Authorization = voucherDto.Authorization;
                voucher.AuthorizationDetails = voucherDto.AuthorizeObservations;
                voucher.State = SynchronizationState.Updated;
                await _workRequestVoucherRepository.Update(voucher);

                var workRequest = await _workRequestRepository.GetById(voucher.WorkRequestId);
                if (workRequest.State == SynchronizationState.Synchronized)
                {
                    workRequest.State = SynchronizationState.ChildUpdated;
                    await _workRequestRepository.Update(workRequest);
                }

                return true;
            });
        }

        /// <summary>
        /// Marks the request Deleted: it leaves the lists, and the next synchronization sends the
        /// deletion. A request never sent is only on the device, so it is removed at once.
        /// </summary>
        public async Task Delete(int id)
        {
            await ExecuteService(async () =>
            {
                var workRequest = await _workRequestRepository.GetById(id);

                if (workRequest.State == SynchronizationState.New)
                {
                    await _workRequestRepository.Remove(workRequest);
                    return true;
                }

                workRequest.State = SynchronizationState.Deleted;
                await _workRequestRepository.Update(workRequest);

                return true;
            });
        }

        /// <summary>
        /// Newest first, the order the lists keep when an undone delete puts a row back.
        /// </summary>
        private async Task<List<WorkRequestListItem>> MapToListItems(IEnumerable<WorkRequest> workRequests)
        {
            var labels = await _labelService.Get();

            return workRequests.Select(w => w.MapToListItem(labels)).OrderByDescending(w => w.CreatedDate).ToList();
        }
    }
}
