/*
 * Keeps a local copy of claim categories in step with the server and reads it back for display.
 * Synchronize replaces the category and category detail tables with what the REST service returns.
 * GetAllAsTree rebuilds the parent/child hierarchy in memory from the flat category table. GetById
 * fills one category's layouts, asset types, urgency levels and projects by resolving the id lists
 * stored in its detail rows. SplitIds and BuildPlaceholders turn a stored id list into query
 * arguments and a matching run of placeholders, so the ids are bound as parameters rather than
 * written into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Services;
using Syletix.Claims.Core.Infrastructure.Logs;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class CategoryService : BaseService, ICategoryService
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly ICategoryDetailRepository _categoryDetailRepository;
        private readonly ILayoutRepository _layoutRepository;
        private readonly IParameterRepository _parameterRepository;
        
        public CategoryService(ICategoryRepository categoryRepository, ICategoryDetailRepository categoryDetailRepository, ILayoutRepository layoutRepository
            ,IParameterRepository parameterRepository) : base()
        {
            _categoryRepository = categoryRepository;
            _categoryDetailRepository = categoryDetailRepository;
            _layoutRepository = layoutRepository;
            _parameterRepository = parameterRepository;
        }

        /// <summary>
        /// The work runs inside ExecuteService with the synchronization mode and the forceSync
        /// flag, and the value returned here comes from that wrapper.
        /// </summary>
        public override async Task<bool> Synchronize(bool forceSync, CurrentlySyncing currentlySyncing = null)
        {
            return await ExecuteService(async () =>
            {
                var restService = BuildRestClientService<IEntitiesRestService>();

                var token = await GetToken();

                var categories = await restService.GetCategories(token);

                // Each table is cleared before its insert, so the local data becomes a full
                // replacement of the server list rather than a merge. Categories are written
                // before details.
                await _categoryRepository.RemoveAll();

                await _categoryRepository.InsertList(categories.Select(c => CategoryMapping.MapToDomain(c)));

                await _categoryDetailRepository.RemoveAll();

                // Container categories contribute no detail rows. Only the Details of
                // non-container categories are flattened into one list and mapped.
                await _categoryDetailRepository.InsertList(categories.Where(c=>!c.IsContainer).SelectMany(c=>c.Details).Select(d => CategoryMapping.MapToDetailDomain(d)));

                return true;
            }, ServiceExecutionMode.Synchronization, forceSync);
        }

        public async Task<IList<CategoryDto>> GetAllAsTree()
        {
            var categories = await _categoryRepository.GetAll();

            IList<CategoryDto> result = new List<CategoryDto>();

            // Roots are the categories whose Parent is Guid.Empty. Every other category is reached
            // only through GetChildren, starting from a root.
            foreach (var category in categories.Where(c=>c.Parent.Equals(Guid.Empty)))
            {
                var c = CategoryMapping.MapToDto(category);

                c.Children = GetChildren(categories, c.Id);

                result.Add(c);
            }

            return result;
        }

        public async Task<CategoryDto> GetById(Guid id)
        {
            var category = CategoryMapping.MapToDto(await _categoryRepository.GetById(id));

            var details = await _categoryDetailRepository.GetByCategoryId(id);

            // Each detail row carries a type code and a comma-separated id list. The matching case
            // runs one query over those ids and sets one list on the DTO. A type code not listed
            // here is ignored, and a later detail with the same code replaces the list set by an
            // earlier one.
            var query = string.Empty;

            foreach (var detail in details)
            {
                var ids = SplitIds(detail.Ids);

                switch (detail.Type)
                {
                    case "LY":
                        query = @"  SELECT *
                                            FROM Layout L
                                            WHERE L.Id IN (" + BuildPlaceholders(ids) + ")";

                        category.Layout = (await _layoutRepository.Query(query, ids)).Select(l => LayoutMapping.MapToDto(l, false)).ToList();
                        break;

                    case "TE":
                        // Parameter rows are filtered by TypeId as well as by id, so an id stored
                        // under one code cannot pull in a parameter of another type.
                        query = @"  SELECT *
                                            FROM Parameter P
                                            WHERE P.TypeId = 'TE'
                                                AND P.Id IN (" + BuildPlaceholders(ids) + ")";

                        category.AssetTypes = (await _parameterRepository.Query(query, ids)).Select(l => ParameterMapping.MapToDto(l)).ToList();
                        break;

                    case "NU":
                        query = @"  SELECT *
                                            FROM Parameter P
                                            WHERE P.TypeId = 'NU'
                                                AND P.Id IN (" + BuildPlaceholders(ids) + ")";

                        category.UrgencyLevels = (await _parameterRepository.Query(query, ids)).Select(l => ParameterMapping.MapToDto(l)).ToList();
                        break;

                    case "PY":
                        query = @"  SELECT *
                                            FROM Parameter P
                                            WHERE P.TypeId = 'PY'
                                                AND P.Id IN (" + BuildPlaceholders(ids) + ")";

                        category.Projects = (await _parameterRepository.Query(query, ids)).Select(l => ParameterMapping.MapToDto(l)).ToList();
                        break;
                }
            }

            return category;
        }

        /// <summary>
        /// Example: " 'a1', "b2",, " gives two ids, a1 and b2. Empty entries are dropped,
        /// whitespace and surrounding quotes are trimmed, and a value that ends up empty is
        /// discarded. A null string gives an empty array. Values are returned as object so they can
        /// be passed directly as query arguments.
        /// </summary>
        private static object[] SplitIds(string ids)
        {
            return (ids ?? string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(i => i.Trim().Trim('\'', '"').Trim())
                .Where(i => i.Length > 0)
                .Cast<object>()
                .ToArray();
        }

        /// <summary>
        /// Emits one ? per id, so two ids give "?,?". This keeps the placeholder count equal to the
        /// number of arguments passed with the query.
        /// </summary>
        private static string BuildPlaceholders(object[] ids)
        {
            return string.Join(",", ids.Select(i => "?"));
        }

        /// <summary>
        /// Recursively collects the DTOs whose Parent equals the given id, in the order of the
        /// input list. A child's Children is filled only when some category names that child as its
        /// parent. Each call scans the whole list, so the work grows with tree size times list
        /// size.
        /// </summary>
        private IList<CategoryDto> GetChildren(IList<Category> categories, Guid parent)
        {
            IList<CategoryDto> result = new List<CategoryDto>();

            if (categories.Any(l => l.Parent == parent))
            {
                result = categories.Where(l => l.Parent == parent).Select(l => CategoryMapping.MapToDto(l)).ToList();

                foreach (var child in result)
                {
                    if (categories.Any(l => l.Parent == child.Id))
                    {
                        child.Children = GetChildren(categories, child.Id);
                    }
                }
            }

            return result;
        }
    }
}
