using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using System;
using System.IO;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Attachment
{
    /// <summary>
    /// DTO object that represents a Work Request File
    /// </summary>
    public class AttachmentDto : IListItem
    {
        /// <summary>
        /// Gets or sets the id of the work request file
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the id of the work request file in the server
        /// </summary>
        public int AttachmentId { get; set; }

        /// <summary>
        /// Gets the number
        /// </summary>
        public string NumberString => Name;

        /// <summary>
        /// Gets or sets the id of the Entity
        /// </summary>
        public int EntityId { get; set; }

        /// <summary>
        /// Gets or sets the id of the entity type
        /// </summary>
        public int EntityTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the file
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the file type
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// Gets or sets the file size
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// Gets or sets the file data
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Gets or sets the entity
        /// </summary>
        public string Entity { get; set; }

        /// <summary>
        /// Gets or sets the original entity type id
        /// </summary>
        public int OriginalEntityTypeId { get; set; }

        /// <summary>
        /// Gets or sets the date
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the state
        /// </summary>
        public SynchronizationState State { get; set; }

        /// <summary>
        /// Gets the size
        /// </summary>
        public string Size
        {
            get
            {
                // Both steps divide by 1024. For example, 1536 bytes is 1.5, shown as "2 kb", and
                // 3145728 bytes is 3072 kb, shown as "3.00 mb".
                var byteToKb = FileSize / 1024f;

                // Sizes up to exactly 1024 kb stay in kb, rounded to whole numbers; anything
                // larger is shown in mb with two decimals.
                return byteToKb > 1024f ? $"{byteToKb / 1024f:0.00} mb" : $"{byteToKb:0} kb";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if file can be swiped
        /// </summary>
        public bool CanBeSwiped
        {
            // Only attachments still in the New state can be swiped. Assigning a value has no
            // effect, because the result is always derived from State.
            get { return State == SynchronizationState.New; }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if file is selected
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if file is currently selected
        /// </summary>
        public bool CurrentlySelected { get; set; }

        /// <summary>
        /// Gets a value indicating if file can be selected
        /// </summary>
        public bool CanBeSelected => true;

        /// <summary>
        /// Gets or sets the file path
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets the file extension
        /// </summary>
        public string FileExtension => Path.GetExtension(Name).Replace(".", "");
    }
}
