/*
 * Stores each cabinet's history in its own SQLite table named from the cabinet id, outside the EF
 * Core model. InsertAsync creates the table if needed and inserts one row with raw SQL. The count
 * and list methods first look the table up in sqlite_master and treat a missing table as no
 * records. They then add filters, sorting and paging over a raw SELECT, so the work runs in the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.Electric.EntityFrameworkCore;

namespace Zalvotia.Ics.Electric.Records;

/// <summary>
/// 电箱历史记录仓储
/// 每个电箱的记录存放在自己的表中，表名为前缀、ElectricClientRecord 加电箱Id，首次插入时创建
/// </summary>
public class ElectricClientRecordRepository : IElectricClientRecordRepository
{
    private readonly ElectricDbContext _dbContext;

    public ElectricClientRecordRepository(ElectricDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<ElectricClientRecord> InsertAsync(Guid clientId, ElectricClientRecord entity)
    {
        var tableName = GetTableName(clientId);
        // Runs before every insert; IF NOT EXISTS makes it a no-op once the table exists, so a
        // cabinet's first record creates its table. The column names must match
        // ElectricClientRecord's properties, because GetQueryAsync maps SELECT * onto that type by
        // name.
        await _dbContext.Database.ExecuteSqlRawAsync($"""
            CREATE TABLE IF NOT EXISTS "{tableName}" (
                "Id" TEXT NOT NULL PRIMARY KEY, "ClientTime" TEXT NOT NULL, "ServerTime" TEXT NOT NULL, "DeviceNo" TEXT NULL,
                "VoltageA" REAL NOT NULL, "VoltageB" REAL NOT NULL, "VoltageC" REAL NOT NULL,
                "CurrentA" REAL NOT NULL, "CurrentB" REAL NOT NULL, "CurrentC" REAL NOT NULL,
                "TemperatureA" REAL NOT NULL, "TemperatureB" REAL NOT NULL, "TemperatureC" REAL NOT NULL, "TemperatureN" REAL NOT NULL,
                "ResidualCurrent" REAL NOT NULL,
                "AlertTemperatureA" INTEGER NOT NULL, "AlertTemperatureB" INTEGER NOT NULL, "AlertTemperatureC" INTEGER NOT NULL,
                "AlertVoltageAMax" INTEGER NOT NULL, "AlertVoltageBMax" INTEGER NOT NULL, "AlertVoltageCMax" INTEGER NOT NULL,
                "AlertVoltageAMin" INTEGER NOT NULL, "AlertVoltageBMin" INTEGER NOT NULL, "AlertVoltageCMin" INTEGER NOT NULL,
                "ActivePowerA" REAL NOT NULL, "ActivePowerB" REAL NOT NULL, "ActivePowerC" REAL NOT NULL)
            """);
        // With the $$ prefix only double braces interpolate, so {{tableName}} is inlined while {0}
        // to {26} stay placeholders. ExecuteSqlRawAsync turns those placeholders into parameters,
        // taken in the same order as the column list. Id is the primary key, so inserting one Id
        // twice fails.
        await _dbContext.Database.ExecuteSqlRawAsync($$"""
            INSERT INTO "{{tableName}}" (
                "Id", "ClientTime", "ServerTime", "DeviceNo", "VoltageA", "VoltageB", "VoltageC", "CurrentA", "CurrentB", "CurrentC",
                "TemperatureA", "TemperatureB", "TemperatureC", "TemperatureN", "ResidualCurrent",
                "AlertTemperatureA", "AlertTemperatureB", "AlertTemperatureC", "AlertVoltageAMax", "AlertVoltageBMax", "AlertVoltageCMax",
                "AlertVoltageAMin", "AlertVoltageBMin", "AlertVoltageCMin", "ActivePowerA", "ActivePowerB", "ActivePowerC")
            VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13},
                {14}, {15}, {16}, {17}, {18}, {19}, {20}, {21}, {22}, {23}, {24}, {25}, {26})
            """,
            entity.Id, entity.ClientTime, entity.ServerTime, entity.DeviceNo, entity.VoltageA, entity.VoltageB, entity.VoltageC,
            entity.CurrentA, entity.CurrentB, entity.CurrentC, entity.TemperatureA, entity.TemperatureB, entity.TemperatureC, entity.TemperatureN,
            entity.ResidualCurrent, entity.AlertTemperatureA, entity.AlertTemperatureB, entity.AlertTemperatureC,
            entity.AlertVoltageAMax, entity.AlertVoltageBMax, entity.AlertVoltageCMax, entity.AlertVoltageAMin, entity.AlertVoltageBMin, entity.AlertVoltageCMin,
            entity.ActivePowerA, entity.ActivePowerB, entity.ActivePowerC);
        return entity;
    }

    public async Task<int> GetCountAsync(Guid clientId, DateTime? startTime, DateTime? endTime)
    {
        var query = await GetQueryAsync(clientId, startTime, endTime);
        // A cabinet that never had a record has no table and counts 0.
        return query == null ? 0 : await query.CountAsync();
    }

    public async Task<List<ElectricClientRecord>> GetListAsync(Guid clientId, DateTime? startTime, DateTime? endTime, int skipCount, int maxResultCount, string sorting)
    {
        var query = await GetQueryAsync(clientId, startTime, endTime);
        if (query == null)
        {
            return new List<ElectricClientRecord>();
        }

        // The sort is a Dynamic LINQ string, "ClientTime desc" when blank. Paging skips skipCount
        // rows and takes maxResultCount.
        return await query
            .OrderBy(string.IsNullOrWhiteSpace(sorting) ? nameof(ElectricClientRecord.ClientTime) + " desc" : sorting)
            .PageBy(skipCount, maxResultCount)
            .ToListAsync();
    }

    /// <summary>
    /// 电箱在时间段内的记录；电箱还没有记录表时为 null
    /// </summary>
    private async Task<IQueryable<ElectricClientRecord>?> GetQueryAsync(Guid clientId, DateTime? startTime, DateTime? endTime)
    {
        var tableName = GetTableName(clientId);
        // "Value" is the column name EF Core expects when SqlQueryRaw returns a scalar type such
        // as int.
        var tableCount = await _dbContext.Database
            .SqlQueryRaw<int>("SELECT COUNT(*) AS \"Value\" FROM sqlite_master WHERE type = 'table' AND name = {0}", tableName)
            .SingleAsync();
        if (tableCount == 0)
        {
            return null;
        }

        // The Where calls are added as SQL around the raw SELECT; each bound applies only when
        // given and is inclusive.
        return _dbContext.Database.SqlQueryRaw<ElectricClientRecord>($"SELECT * FROM \"{tableName}\"")
            .WhereIf(startTime.HasValue, x => x.ClientTime >= startTime)
            .WhereIf(endTime.HasValue, x => x.ClientTime <= endTime);
    }

    /// <summary>
    /// 表名只由前缀和电箱Id组成，可直接写入 SQL；值都用参数传入
    /// </summary>
    private static string GetTableName(Guid clientId)
    {
        // The N format writes the id as 32 hex digits without hyphens, so one cabinet always maps
        // to one table.
        return $"{ElectricDbProperties.DbTablePrefix}{nameof(ElectricClientRecord)}{clientId:N}";
    }
}
