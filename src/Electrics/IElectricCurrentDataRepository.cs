using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.Electric;

namespace Zalvotia.Ics.Electric.Electrics;

/// <summary>
/// 电箱当前数据仓储接口
/// </summary>
public interface IElectricCurrentDataRepository : IRepository<ElectricCurrentData,string>
{
    /// <summary>
    /// 插入或更新一条数据
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    Task<ElectricCurrentData> InsertOrUpdateAsync(ElectricCurrentData input, bool autoSave = false, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取所有数据
    /// </summary>
    /// <returns></returns>
    Task<List<ElectricCurrentData>> GetAllListAsync();

    /// <summary>
    /// 获取实体
    /// </summary>
    /// <param name="deviceNo"></param>
    /// <returns></returns>
    Task<ElectricCurrentData> GetCacheAsync(string deviceNo);
}
