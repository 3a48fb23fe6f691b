/*
 * Reads Asset rows, optionally limited to a set of layout ids and to assets flagged for work
 * requests.
 */
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class AssetRepository : BaseRepository<Asset>, IAssetRepository
    {
        public async Task<List<Asset>> GetAll(bool onlyShowInWorkRequest, IEnumerable<string> layout = null)
        {
            // Without layouts, a LINQ query sorted by Description runs. With layouts, one ?
            // placeholder is made per id, e.g. ["A","B"] gives IN (?,?), the ids are bound as
            // parameters, and no ordering is applied. In both, onlyShowInWorkRequest false lets
            // every row through the flag test.
            if (layout == null || layout.Count() == 0)
                return await DbSet().Where(w => w.ShowInWorkRequest == 1 || onlyShowInWorkRequest == false).OrderBy(o => o.Description).ToListAsync();
            else
                return await _db.QueryAsync<Asset>($"SELECT * FROM Asset WHERE LayoutId IN ({string.Join(",", layout.Select(l => "?"))}) AND (ShowInWorkRequest == 1 OR {onlyShowInWorkRequest == false})", layout.Cast<object>().ToArray());
        }

        public async Task<Asset> GetByKey(string key)
        {
            return await DbSet().Where(w => w.Key == key ).FirstOrDefaultAsync();
        }
    }
}
