/*
 * Finds cabinets by device number, face device number or id, and caches lookups under two separate
 * keys: one by device number and one by id. A missing cabinet is cached too, as the empty
 * placeholder, so later lookups skip the database until RemoveCacheAsync drops that key. A change
 * to a cabinet therefore needs both keys removed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.Electric.EntityFrameworkCore;

namespace Zalvotia.Ics.Electric.Clients;

/// <summary>
/// 电箱基础信息仓储
/// A cabinet that does not exist is cached as ElectricClient.GetEmpty(), so callers check the id.
/// </summary>
public class ElectricClientRepository : EfCoreRepository<ElectricDbContext, ElectricClient, Guid>, IElectricClientRepository
{
    private readonly IMemoryCache _cache;

    public ElectricClientRepository(ElectricDbContext dbContext, IMemoryCache cache)
        : base(dbContext)
    {
        _cache = cache;
    }

    public async Task<ElectricClient> GetByFaceDeviceNoAsync(string faceDeviceNo)
    {
        // Null when no cabinet has that face device number; the null-forgiving operator only
        // quiets the compiler.
        return (await (await GetDbSetAsync()).FirstOrDefaultAsync(x => x.FaceDeviceNo == faceDeviceNo))!;
    }

    public async Task<ElectricClient> GetByDeviceNoAsync(string deviceNo)
    {
        return (await (await GetDbSetAsync()).FirstOrDefaultAsync(x => x.DeviceNo == deviceNo))!;
    }

    public async Task<ElectricClient> GetCacheAsync(string deviceNo)
    {
        // The placeholder cached for an unknown device number hides a cabinet inserted later until
        // this key is removed.
        return (await _cache.GetOrCreateAsync(GetCacheKey(deviceNo), async _ => await GetByDeviceNoAsync(deviceNo) ?? ElectricClient.GetEmpty()))!;
    }

    public async Task<ElectricClient> GetCacheAsync(Guid id)
    {
        return (await _cache.GetOrCreateAsync(GetCacheKey(id), async _ => await FindAsync(id) ?? ElectricClient.GetEmpty()))!;
    }

    public Task RemoveCacheAsync(string deviceNo)
    {
        _cache.Remove(GetCacheKey(deviceNo));
        return Task.CompletedTask;
    }

    public Task RemoveCacheAsync(Guid id)
    {
        _cache.Remove(GetCacheKey(id));
        return Task.CompletedTask;
    }

    public async Task<Guid?[]> GetAllFaceIdAsync()
    {
        // Rows without a face id are skipped, so every element is non-null though typed Guid?.
        return await (await GetDbSetAsync()).Where(x => x.FaceId != null).Select(x => x.FaceId).ToArrayAsync();
    }

    private static string GetCacheKey(string deviceNo) => $"ElectricClient:DeviceNo:{deviceNo}";

    private static string GetCacheKey(Guid id) => $"ElectricClient:Id:{id}";
}
