/*
 * Reads and deletes CustomField rows keyed by an option menu number and an entity id. RemoveAll
 * takes the OptionMenu enum and casts it to its int value, while the other methods take that int
 * directly.
 */
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class CustomFieldRepository : BaseRepository<CustomField>, ICustomFieldRepository
    {
        public async Task<IList<CustomField>> GetByOptionMenu(int optionMenu)
        {
            return await DbSet().Where(c => c.OptionMenu == optionMenu).ToListAsync();
        }

        public async Task<IList<CustomField>> GetByEntityId(int optionMenu, int entityId)
        {
            return await DbSet()
                .Where(c => c.OptionMenu == optionMenu && c.EntityId == entityId)
                .ToListAsync();
        }

        public async Task RemoveAll(IEnumerable<int> doNotRemove, OptionMenu optionMenu)
        {
            // With ids to keep, one DELETE runs in a transaction; e.g. menu 2 and ids [3,7] give
            // WHERE OptionMenu = 2 AND EntityId NOT IN ('3','7'). An empty list skips the IN
            // clause and clears every row of that menu.
            if (doNotRemove.Count() > 0)
            {
                await _db.RunInTransactionAsync(db =>
                    db.Execute($"DELETE FROM CustomField WHERE OptionMenu = {((int)optionMenu)} AND EntityId NOT IN ({string.Join(",", doNotRemove.Select(x => $"'{x}'"))})")
                );
            }
            else
            {
                await Remove(c => c.OptionMenu == ((int)optionMenu));
            }
        }

        public async Task RemoveByEntityId(int optionMenu, int entityId)
        {
            await Remove(c => c.OptionMenu == optionMenu && c.EntityId == entityId);
        }
    }
}
