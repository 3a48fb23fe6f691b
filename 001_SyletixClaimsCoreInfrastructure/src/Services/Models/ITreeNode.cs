/*
 * Self-referencing tree node: the constraint makes Children hold the implementing type, alongside
 * text, icon and disabled state.
 */
using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    public interface ITreeNode<T>
        where T : ITreeNode<T>
    {
        string Description { get; set; }

        string IconName { get; set; }

        byte[] IconData { get; set; }

        IList<T> Children { get; set; }

        bool Disabled { get; set; }
    }
}
