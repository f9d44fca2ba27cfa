using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.Electric;

namespace Zalvotia.Ics.Electric.Faces;

/// <summary>
/// 人脸识别记录仓储接口
/// </summary>
public interface IElectricFaceRecordRepository : IRepository<ElectricFaceRecord, Guid>
{
    /// <summary>
    /// 获取所有的实体列表
    /// </summary>
    /// <param name="beginTime">开始时间</param>
    /// <param name="endTime">结束时间</param>
    /// <returns></returns>
    Task<List<ElectricFaceRecord>> GetAllListAsync(DateTime beginTime, DateTime endTime);
}
