/*
 * Node of a layout tree, linked upward by the Parent id and downward by Children. GetAsPlain
 * flattens the tree below this node into one depth-first list.
 */
using System;
using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Layout
{
    public class LayoutDto : ITreeNode<LayoutDto>
    {
        public string IconName { get; set; } = "ico_marker";

        public Guid Id { get; set; }
        public string Description { get; set; }
        public Guid Parent { get; set; }
        public int Level { get; set; }
        public int Sequence { get; set; }
        public string Path { get; set; }
        public byte[] IconData { get; set; }
        public bool Disabled { get; set; } = false;
        public IList<LayoutDto> Children { get; set; }

        public LayoutDto()
        {
        }

        /// <summary>
        /// Copies only the six position fields; IconName, IconData, Disabled and Children keep
        /// their defaults, so the copy has no children.
        /// </summary>
        public LayoutDto(LayoutDto layout)
        {
            Id = layout.Id;
            Description = layout.Description;
            Parent = layout.Parent;
            Level = layout.Level;
            Sequence = layout.Sequence;
            Path = layout.Path;
        }

        /// <summary>
        /// Returns a copy of this node first, then the original descendants in pre-order with their
        /// Children still attached. E.g. root R with children A (holding A1) and B gives [copy of
        /// R, A, A1, B].
        /// </summary>
        public IEnumerable<LayoutDto> GetAsPlain()
        {
            var plain = new List<LayoutDto>();
            plain.Add(new LayoutDto(this));

            if (Children != null)
            {
                foreach (var child in Children)
                {
                    plain.AddRange(GetChildren(child));
                }
            }

            return plain;
        }

        /// <summary>
        /// Recurses once per level, so the tree must hold no cycles.
        /// </summary>
        private IEnumerable<LayoutDto> GetChildren(LayoutDto node)
        {
            var plain = new List<LayoutDto>();
            plain.Add(node);

            if (node.Children != null && node.Children.Count > 0)
            {
                foreach (var child in node.Children)
                {
                    plain.AddRange(GetChildren(child));
                }
            }

            return plain;
        }
    }
}
