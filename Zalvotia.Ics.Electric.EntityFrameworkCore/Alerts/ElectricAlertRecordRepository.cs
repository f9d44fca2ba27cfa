/*
 * Keeps one open alert episode per cabinet and alert type. UpdateAlertRecordAsync grades a reading
 * against three thresholds, then looks for the open episode in the memory cache or else as the
 * newest open row. It then either inserts a new episode or widens the existing one. CloseAsync
 * writes the closed record back to the cache, so the next reading for that cabinet and type skips
 * it, finds no open row and starts a new episode. The list and report methods share one query: the
 * episodes whose BeginTime falls inside the period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.Electric.Alerts.Dtos;
using Zalvotia.Ics.Electric.EntityFrameworkCore;
using Zalvotia.Ics.Electric.Enums;

namespace Zalvotia.Ics.Electric.Alerts;

/// <summary>
/// 预警记录仓储
/// The open episode of a cabinet and alarm type is cached under the cabinet id and the type.
/// </summary>
public class ElectricAlertRecordRepository : EfCoreRepository<ElectricDbContext, ElectricAlertRecord, Guid>, IElectricAlertRecordRepository
{
    private readonly IMemoryCache _cache;

    public ElectricAlertRecordRepository(ElectricDbContext dbContext, IMemoryCache cache)
        : base(dbContext)
    {
        _cache = cache;
    }

    public async Task<ElectricAlertRecord> UpdateAlertRecordAsync(Guid? tenantId, Guid clientId, Guid alertId, string alertName, ElectricAlertType alertType, double newValue, double alertSettingValue1, double alertSettingValue2, double alertSettingValue3)
    {
        // 电压下限越低越严重，其它类型越高越严重
        var isMinVoltage = alertType == ElectricAlertType.MinVoltage;
        // The level is the position (1 to 3) of the last threshold in the array that the reading
        // crosses, or 0 when it crosses none. For example, temperature 65 against 50, 60, 70
        // crosses the first two and gives 2, and minimum voltage 185 against 200, 190, 180 also
        // gives 2.
        var alertLevel = 0;
        var alertSettingValues = new[] { alertSettingValue1, alertSettingValue2, alertSettingValue3 };
        for (var i = 0; i < alertSettingValues.Length; i++)
        {
            if (isMinVoltage ? newValue <= alertSettingValues[i] : newValue >= alertSettingValues[i])
            {
                alertLevel = i + 1;
            }
        }

        var entity = await GetCacheAsync(clientId, alertType);
        // A closed episode in the cache is never reused; the database is then asked for the newest
        // still-open episode, which is null when all are closed.
        if (entity == null || entity.IsClosed)
        {
            entity = await (await GetDbSetAsync())
                .Where(x => x.ClientId == clientId && x.AlertType == (int)alertType && !x.IsClosed)
                .OrderByDescending(x => x.BeginTime)
                .FirstOrDefaultAsync();
        }

        var now = DateTime.Now;
        // An episode opens even at level 0, e.g. a minimum-voltage reading of 205 against 200,
        // 190, 180, and it starts with this reading as its peak.
        if (entity == null)
        {
            // 短信间隔从预警开始时计算
            entity = await InsertAsync(new ElectricAlertRecord(Guid.NewGuid(), tenantId, clientId, now, now, (int)alertType, alertLevel, newValue, alertId, alertName, alertSettingValue1, alertSettingValue2, alertSettingValue3, false, null, string.Empty, null, null, now));
        }
        else
        {
            entity.EndTime = now;
            // Only a strictly worse reading moves the peak: lower for minimum voltage, higher for
            // the rest. A reading of 52 after a peak of 72 leaves 72 and its level, and Math.Max
            // keeps the level from dropping.
            if (isMinVoltage ? newValue < entity.MaxAlertValue : newValue > entity.MaxAlertValue)
            {
                entity.MaxAlertValue = newValue;
                entity.MaxAlertLevel = Math.Max(entity.MaxAlertLevel, alertLevel);
            }
            // The alert id, name and thresholds take the latest reading's values on every call,
            // even when the peak stays.
            entity.AlertId = alertId;
            entity.AlertName = alertName;
            entity.AlertSettingValue1 = alertSettingValue1;
            entity.AlertSettingValue2 = alertSettingValue2;
            entity.AlertSettingValue3 = alertSettingValue3;
            entity = await UpdateAsync(entity);
        }

        // Both paths cache the saved entity, so the next reading finds it without a query.
        await SetCacheAsync(clientId, alertType, entity);
        return entity;
    }

    public async Task<ElectricAlertRecord> CloseAsync(Guid id, bool IsClose, Guid? CloserId, string closerName, DateTime? CloseTime, string? CloseContent)
    {
        // GetAsync throws EntityNotFoundException for an unknown id before anything is changed.
        var entity = await GetAsync(id);
        entity.IsClosed = IsClose;
        entity.CloserId = CloserId;
        entity.CloserName = closerName;
        entity.CloseTime = CloseTime;
        entity.CloseContent = CloseContent;
        entity = await UpdateAsync(entity);
        await SetCacheAsync(entity.ClientId, (ElectricAlertType)entity.AlertType, entity);
        return entity;
    }

    public async Task<List<ElectricAlertRecord>> GetAllListAsync(DateTime beginTime, DateTime endTime)
    {
        // Ordered by BeginTime ascending; an episode that began before beginTime is left out even
        // if it ran into the period.
        return await (await GetListQueryAsync(beginTime, endTime)).OrderBy(x => x.BeginTime).ToListAsync();
    }

    public async Task<List<ElectricAlertTypeReport>> GetAlertTypeReportListAsync(DateTime beginTime, DateTime endTime)
    {
        // Gives one row per alert type with its episode count; the order of the groups is not set.
        return await (await GetListQueryAsync(beginTime, endTime))
            .GroupBy(x => x.AlertType)
            .Select(x => new ElectricAlertTypeReport { AlertType = x.Key, Count = x.Count() })
            .ToListAsync();
    }

    public async Task<List<ElectricAlertLevelReport>> GetAlertLevelReportListAsync(DateTime beginTime, DateTime endTime)
    {
        // Counts each episode by its peak level, not by the level of its latest reading.
        return await (await GetListQueryAsync(beginTime, endTime))
            .GroupBy(x => x.MaxAlertLevel)
            .Select(x => new ElectricAlertLevelReport { AlertLevel = x.Key, Count = x.Count() })
            .ToListAsync();
    }

    public Task<ElectricAlertRecord> GetCacheAsync(Guid clientId, ElectricAlertType alertType)
    {
        // Null when nothing is cached under the key, e.g. for an alert type with no reading yet.
        return Task.FromResult(_cache.Get<ElectricAlertRecord>(GetCacheKey(clientId, alertType))!);
    }

    public Task SetCacheAsync(Guid clientId, ElectricAlertType alertType, ElectricAlertRecord entity)
    {
        _cache.Set(GetCacheKey(clientId, alertType), entity);
        return Task.CompletedTask;
    }

    private async Task<IQueryable<ElectricAlertRecord>> GetListQueryAsync(DateTime beginTime, DateTime endTime)
    {
        // Both ends of the period are inclusive.
        return (await GetDbSetAsync()).Where(x => x.BeginTime >= beginTime && x.BeginTime <= endTime);
    }

    private static string GetCacheKey(Guid clientId, ElectricAlertType alertType) => $"ElectricAlertRecord:{clientId}:{(int)alertType}";
}
