/*
 * Keeps the latest data of each device in one row per id. InsertOrUpdateAsync either inserts the
 * row or copies the input's values onto the stored one through the change tracker. It then caches
 * the result by device number for GetCacheAsync.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.Electric.EntityFrameworkCore;

namespace Zalvotia.Ics.Electric.Electrics;

/// <summary>
/// 电箱当前数据仓储
/// Each device keeps one row, overwritten by InsertOrUpdateAsync; its latest data is cached by device number.
/// </summary>
public class ElectricCurrentDataRepository : EfCoreRepository<ElectricDbContext, ElectricCurrentData, string>, IElectricCurrentDataRepository
{
    private readonly IMemoryCache _cache;

    public ElectricCurrentDataRepository(ElectricDbContext dbContext, IMemoryCache cache)
        : base(dbContext)
    {
        _cache = cache;
    }

    public async Task<ElectricCurrentData> InsertOrUpdateAsync(ElectricCurrentData input, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        // The row is found by Id, while the cache below is keyed by DeviceNo.
        var entity = await FindAsync(input.Id, cancellationToken: cancellationToken);
        if (entity == null)
        {
            entity = await InsertAsync(input, autoSave, cancellationToken);
        }
        else
        {
            (await GetDbContextAsync()).Entry(entity).CurrentValues.SetValues(input);
            entity = await UpdateAsync(entity, autoSave, cancellationToken);
        }

        // The cache is set only after saving, so it holds what was stored.
        _cache.Set(GetCacheKey(entity.DeviceNo), entity);
        return entity;
    }

    public async Task<List<ElectricCurrentData>> GetAllListAsync()
    {
        return await (await GetDbSetAsync()).ToListAsync();
    }

    public async Task<ElectricCurrentData> GetCacheAsync(string deviceNo)
    {
        // On a miss, the first row with that device number is loaded. When there is none, null is
        // cached and returned, and it stays until InsertOrUpdateAsync stores that device.
        return (await _cache.GetOrCreateAsync(GetCacheKey(deviceNo), async _ => await (await GetDbSetAsync()).FirstOrDefaultAsync(x => x.DeviceNo == deviceNo)))!;
    }

    private static string GetCacheKey(string deviceNo) => $"ElectricCurrentData:{deviceNo}";
}
