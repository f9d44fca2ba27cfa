/*
 * Stores face recognition records and lists those of a period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.Electric.EntityFrameworkCore;

namespace Zalvotia.Ics.Electric.Faces;

/// <summary>
/// 人脸识别记录仓储
/// </summary>
public class ElectricFaceRecordRepository : EfCoreRepository<ElectricDbContext, ElectricFaceRecord, Guid>, IElectricFaceRecordRepository
{
    public ElectricFaceRecordRepository(ElectricDbContext dbContext)
        : base(dbContext)
    {
    }

    /// <summary>
    /// Both ends are inclusive, and the database filters and sorts the records oldest first by
    /// RecordTime.
    /// </summary>
    public async Task<List<ElectricFaceRecord>> GetAllListAsync(DateTime beginTime, DateTime endTime)
    {
        return await (await GetDbSetAsync())
            .Where(x => x.RecordTime >= beginTime && x.RecordTime <= endTime)
            .OrderBy(x => x.RecordTime)
            .ToListAsync();
    }
}
