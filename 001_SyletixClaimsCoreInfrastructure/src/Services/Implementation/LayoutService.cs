/*
 * Builds the layout hierarchy for display, either as a tree of root nodes with nested children or
 * as a flat list in path order. During synchronization it first copies the server's layout list
 * into the local repository. Both read methods load the current user and every stored layout, and
 * narrow the list with PreFilterTreeList when a filter is given. They then map each node to a DTO
 * with a flag computed by testing whether any of the user's layout paths is a prefix of the node's
 * path. The tree form links nodes by matching each node's Parent to another node's Id, recursing
 * through GetChildren.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using Syletix.Claims.Core.FwkMobile.Services;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class LayoutService : BaseService, ILayoutService
    {
        private readonly ILayoutRepository _layoutRepository;
        private readonly IUserService _userService;

        public LayoutService(ILayoutRepository layoutRepository, IUserService userService)
        {
            _layoutRepository = layoutRepository;
            _userService = userService;
        }

        /// <summary>
        /// The token and the layout list are fetched before RemoveAll, so a failure in either
        /// leaves the stored layouts as they were. Once both succeed, the local table is replaced
        /// wholesale rather than merged.
        /// </summary>
        public override async Task<bool> Synchronize(bool forceSync = false, CurrentlySyncing currentlySyncing = null)
        {
            return await ExecuteService(async () =>
            {
                IEntitiesRestService entitiesRestService = BuildRestClientService<IEntitiesRestService>();
                string accessToken = await GetToken(); 

                IList<LayoutGetDto> layout = await entitiesRestService.GetLayout(accessToken);
                await _layoutRepository.RemoveAll();
                await _layoutRepository.InsertList(layout.Select(s => s.MapToDomain()));
                return true;

            }, ServiceExecutionMode.Synchronization, forceSync);
        }

        /// <summary>
        /// Returns only level-1 nodes at the top, ordered by Sequence, each with its descendants
        /// attached by GetChildren; a null or empty filter keeps every stored layout.
        /// </summary>
        public async Task<IList<LayoutDto>> GetAllAsTree(IList<LayoutDto> filter)
        {
            var user = await _userService.Get().ConfigureAwait(false);
            IList<Layout> treeList = await _layoutRepository.GetAll();

            var output = new List<LayoutDto>();
            int nextAllowedLevel = -1;

            treeList = PreFilterTreeList(treeList, filter);

            if (filter?.Count > 0)
            {
                IList<Layout> filteredTreeList = new List<Layout>();

                foreach (var node in treeList)
                {
                    // For each node in the list, check if it is in the filter list, if yes, then we krep this node
                    if (filter.Any(f => f.Id == node.Id))
                    {
                        filteredTreeList.Add(node);
                    }

                    // Then, we check for the children part
                    bool addedItem = true;
                    // Keeps every node whose Id is in the filter, then repeatedly adds any node
                    // that is the Parent of a kept node and not yet kept, until a full pass adds
                    // nothing, so each kept node brings its whole chain of ancestors.
                    while (addedItem)
                    {
                        addedItem = false;

                        foreach (var ancestor in treeList)
                        {
                            if (filteredTreeList.Any(kept => kept.Parent == ancestor.Id) && filteredTreeList.Any(kept => kept.Id == ancestor.Id) == false)
                            {
                                filteredTreeList.Add(ancestor);
                                addedItem = true;
                            }
                        }
                    }
                }

                treeList = filteredTreeList;
            }


            // Since only roots are visited and every root has Level 1, a marker set by a matched
            // root is always reset by the next root that does not match; with no user layouts the
            // flag stays false.
            foreach (Layout node in treeList.Where(l => l.Level == 1).OrderBy(n => n.Sequence))
            {
                bool isUserEnabled = false;
                if (user.Layouts.Count > 0)
                {
                    isUserEnabled = user.Layouts.Any(l => node.Path.StartsWith(l.Path)) == false;

                    if (isUserEnabled == false)
                    {
                        nextAllowedLevel = node.Level;
                    }
                    else
                    {
                        isUserEnabled = nextAllowedLevel >= node.Level || nextAllowedLevel == -1;

                        if (nextAllowedLevel >= node.Level)
                        {
                            nextAllowedLevel = -1;
                        }
                    }
                }

                LayoutDto dto = LayoutMapping.MapToDto(node, isUserEnabled);
                // Only the root's direct children are sorted by Sequence here; deeper levels keep
                // the order GetChildren returns them in.
                dto.Children = GetChildren(treeList, user, node.Id).OrderBy(n => n.Sequence).ToList();
                output.Add(dto);
            }

            return output;
        }

        public async Task<IList<LayoutDto>> GetAllAsPlain(IList<LayoutDto> filter)
        {
            var user = await _userService.Get().ConfigureAwait(false);
            IList<Layout> treeList = await _layoutRepository.GetAll();
            var output = new List<LayoutDto>();
            // Level of the most recent node whose path matched a user layout, or -1 when none is
            // pending; it carries across loop iterations, so the result depends on the path
            // ordering below.
            int nextAllowedLevel = -1;

            treeList = PreFilterTreeList(treeList, filter);

            // Ordering by path lists each node right after its ancestors, so the level marker
            // follows tree branches rather than levels.
            foreach (Layout node in treeList.OrderBy(n => n.Path))
            {
                bool isUserEnabled;

                // With no user layouts every node's flag is false and the marker is never touched.
                if (user.Layouts.Count == 0)
                {
                    isUserEnabled = false;
                }
                else
                {
                    // The flag starts true only when no user layout path is a string prefix of
                    // this node's path.
                    isUserEnabled = user.Layouts.Any(l => node.Path.StartsWith(l.Path)) == false;

                    if (isUserEnabled == false)
                    {
                        nextAllowedLevel = node.Level;
                    }
                    else
                    {
                        // Example: a level-1 node matches, so its flag is false and the marker
                        // becomes 1; its level-2 child that does not match gets 1 >= 2 false with
                        // a marker other than -1, so it is false too; the next level-1 node that
                        // does not match gets 1 >= 1, so it is true and the marker returns to -1.
                        isUserEnabled = nextAllowedLevel >= node.Level || nextAllowedLevel == -1;

                        if (nextAllowedLevel >= node.Level)
                        {
                            nextAllowedLevel = -1;
                        }
                    }
                }

                output.Add(LayoutMapping.MapToDto(node, isUserEnabled));
            }

            return output;
        }

        /// <summary>
        /// Builds DTOs for the direct children of parent, flagging each by the same prefix test as
        /// the roots but without the level marker, and recurses for any child that has children of
        /// its own; a leaf yields an empty list.
        /// </summary>
        private IList<LayoutDto> GetChildren(IList<Layout> layout, UserDto user, Guid parent)
        {
            IList<LayoutDto> ret = new List<LayoutDto>();

            if (layout.Any(l => l.Parent == parent))
            {
                ret = layout.Where(l => l.Parent == parent)
                            .Select(l => LayoutMapping.MapToDto(l, user.Layouts.Count > 0 && user.Layouts.Any(userLayout => l.Path.StartsWith(userLayout.Path)) == false))
                            .ToList();

                foreach (LayoutDto child in ret)
                {
                    if (layout.Any(l => l.Parent == child.Id))
                    {
                        child.Children = GetChildren(layout, user, child.Id);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Collects every descendant of parent into one flat list: all direct children first, then
        /// each child's descendants appended in turn, all flagged false.
        /// </summary>
        private IList<LayoutDto> GetChildrenAsPlain(IList<Layout> layout, Guid parent)
        {
            List<LayoutDto> ret = new List<LayoutDto>();

            if (layout.Any(l => l.Parent == parent))
            {
                ret = layout.Where(l => l.Parent == parent).Select(l => LayoutMapping.MapToDto(l, false)).ToList();

                // Iterates over a copy because AddRange grows ret inside the loop, and enumerating
                // a List while it changes throws.
                foreach (LayoutDto child in ret.ToList())
                {
                    if (layout.Any(l => l.Parent == child.Id))
                    {
                        ret.AddRange(GetChildrenAsPlain(layout, child.Id));
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the input list itself when filter is null or empty; otherwise a new list of the
        /// filter matches plus all their ancestors. Example: a filter naming one level-3 node keeps
        /// it, then the closure adds its level-2 parent and its level-1 grandparent, in one pass or
        /// two depending on list order, and stops on a pass that adds nothing.
        /// </summary>
        private IList<Layout> PreFilterTreeList(IList<Layout> treeList, IList<LayoutDto> filter)
        {
            IList<Layout> filteredTreeList = new List<Layout>();

            if (filter != null && filter.Count > 0)
            {
                foreach (var node in treeList)
                {
                    // For each node in the list, check if it is in the filter list, if yes, then we krep this node
                    if (filter.Any(f => f.Id == node.Id))
                    {
                        filteredTreeList.Add(node);
                    }

                    // Then, we check for the children part
                    bool addedItem = true;
                    while (addedItem)
                    {
                        addedItem = false;

                        foreach (var ancestor in treeList)
                        {
                            // The second test skips nodes already kept, which keeps duplicates
                            // out; the closure reruns after each node of the outer loop is
                            // examined.
                            if (filteredTreeList.Any(kept => kept.Parent == ancestor.Id) && filteredTreeList.Any(kept => kept.Id == ancestor.Id) == false)
                            {
                                filteredTreeList.Add(ancestor);
                                addedItem = true;
                            }
                        }
                    }
                }

                treeList = filteredTreeList;
            }
            else
            {
                filteredTreeList = treeList;
            }

            return filteredTreeList;
        }
    }
}
