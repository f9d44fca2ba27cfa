/*
 * Reads alert settings by id through the shared memory cache and loads them from the database on a
 * miss. SetCacheAsync overwrites the cached copy without saving it, and RemoveCacheAsync drops it
 * so the next read reloads the stored row.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.Electric.EntityFrameworkCore;

namespace Zalvotia.Ics.Electric.Alerts;

/// <summary>
/// 预警配置仓储
/// </summary>
public class ElectricAlertSettingRepository : EfCoreRepository<ElectricDbContext, ElectricAlertSetting, Guid>, IElectricAlertSettingRepository
{
    private readonly IMemoryCache _cache;

    public ElectricAlertSettingRepository(ElectricDbContext dbContext, IMemoryCache cache)
        : base(dbContext)
    {
        _cache = cache;
    }

    public async Task<ElectricAlertSetting> GetCacheAsync(Guid id)
    {
        // On a miss, GetAsync loads the row and throws EntityNotFoundException for an unknown id.
        return (await _cache.GetOrCreateAsync(GetCacheKey(id), _ => GetAsync(id)))!;
    }

    public Task RemoveCacheAsync(Guid id)
    {
        _cache.Remove(GetCacheKey(id));
        return Task.CompletedTask;
    }

    public Task SetCacheAsync(Guid id, ElectricAlertSetting entity)
    {
        _cache.Set(GetCacheKey(id), entity);
        return Task.CompletedTask;
    }

    private static string GetCacheKey(Guid id) => $"ElectricAlertSetting:{id}";
}
