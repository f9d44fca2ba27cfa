using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Electric.Records;

/// <summary>
/// 电箱历史记录仓储接口
/// 电箱的历史记录有多少条无法预知，很多可能与电箱相关数据是分开储存的
/// 全部插入到当前数据库不现实，目前也不能迁移到分布式数据库。所以暂时不用ABP的库进行操作
/// </summary>
public interface IElectricClientRecordRepository
{
    /// <summary>
    /// 插入实体
    /// </summary>
    /// <param name="clientId">电箱Id</param>
    /// <param name="entity">实体</param>
    /// <returns></returns>
    Task<ElectricClientRecord> InsertAsync(Guid clientId, ElectricClientRecord entity);

    /// <summary>
    /// 获取记录数
    /// </summary>
    /// <param name="clientId">电箱Id</param>
    /// <param name="startTime">开始时间</param>
    /// <param name="endTime">结束时间</param>
    /// <returns></returns>
    Task<int> GetCountAsync(Guid clientId, DateTime? startTime, DateTime? endTime);

    /// <summary>
    /// 获取实体列表
    /// </summary>
    /// <param name="clientId">电箱Id</param>
    /// <param name="startTime">开始时间</param>
    /// <param name="endTime">结束时间</param>
    /// <param name="skipCount">跳过数量</param>
    /// <param name="maxResultCount">获取数量</param>
    /// <param name="sorting">排序</param>
    /// <returns></returns>
    Task<List<ElectricClientRecord>> GetListAsync(Guid clientId, DateTime? startTime, DateTime? endTime, int skipCount, int maxResultCount, string sorting);
}
