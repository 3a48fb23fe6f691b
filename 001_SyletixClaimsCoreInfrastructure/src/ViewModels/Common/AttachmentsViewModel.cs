using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.Attachment;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Plugin.AudioRecorder;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.Common
{
    /// <summary>
    /// Attachments of an entity: lists them, adds a photo, a picked file or a recording, and opens
    /// one by downloading it. New attachments go into the entity's list and are sent with it.
    /// </summary>
    public class AttachmentsViewModel : BaseViewModel<IAttachableEntityDto>
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IAttachmentService _attachmentService;
        private readonly AudioRecorderService _recorder = new AudioRecorderService();
        private Task<string> _recording;
        private IAttachableEntityDto _entity;

        public ObservableCollection<AttachmentDto> Items { get; set; } = new ObservableCollection<AttachmentDto>();

        public bool CanEdit => _entity?.CanEdit ?? false;

        public bool IsRecording => _recorder.IsRecording;

        public AttachmentsViewModel(IMvxNavigationService navigationService, IAttachmentService attachmentService)
        {
            _navigationService = navigationService;
            _attachmentService = attachmentService;
        }

        public override void Prepare(IAttachableEntityDto parameter)
        {
            _entity = parameter;
            if (_entity.Attachments == null)
                _entity.Attachments = new List<AttachmentDto>();

            Items = new ObservableCollection<AttachmentDto>(_entity.Attachments);
            RaiseAllPropertiesChanged();
        }

        public IMvxAsyncCommand TakePhotoCommand => new MvxAsyncCommand(async () =>
        {
            await CrossMedia.Current.Initialize();
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                return;

            var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                Directory = "Attachments",
                Name = $"{DateTime.Now:yyyyMMddHHmmss}.jpg"
            });
            Add(file?.Path);
        }, () => CanEdit);

        public IMvxAsyncCommand PickFileCommand => new MvxAsyncCommand(async () =>
        {
            await CrossMedia.Current.Initialize();
            if (!CrossMedia.Current.IsPickPhotoSupported)
                return;

            var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions());
            Add(file?.Path);
        }, () => CanEdit);

        /// <summary>
        /// The first run starts recording; the next one stops it and attaches the recording.
        /// </summary>
        public IMvxAsyncCommand RecordCommand => new MvxAsyncCommand(async () =>
        {
            if (!_recorder.IsRecording)
            {
                _recording = await _recorder.StartRecording();
            }
            else
            {
                await _recorder.StopRecording();
                Add(await _recording);
            }
            await RaisePropertyChanged(() => IsRecording);
        }, () => CanEdit);

        /// <summary>
        /// A new attachment is opened from its own file; a stored one is downloaded once and then
        /// read from the local copy.
        /// </summary>
        public IMvxAsyncCommand<AttachmentDto> ItemSelectedCommand => new MvxAsyncCommand<AttachmentDto>(async (item) =>
        {
            if (item.State != SynchronizationState.New)
            {
                var attachment = await ResponseBuilder.ExecuteAsync(() => _attachmentService.Download(item.Id));
                if (attachment?.FilePath == null)
                    return;
                item.FilePath = attachment.FilePath;
            }

            await UserDialogs.Instance.AlertAsync(item.FilePath, item.Name, AppResources.Ok);
        });

        public IMvxAsyncCommand Close => new MvxAsyncCommand(async () => await _navigationService.Close(this));

        private void Add(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            var data = File.ReadAllBytes(path);
            var attachment = new AttachmentDto
            {
                EntityId = _entity.EntityId,
                EntityTypeId = (int)_entity.AttachableEntityType,
                Name = Path.GetFileName(path),
                FileSize = data.Length,
                Data = data,
                Date = DateTime.Now,
                State = SynchronizationState.New,
                FilePath = path
            };
            _entity.Attachments.Add(attachment);
            Items.Add(attachment);
        }
    }
}
