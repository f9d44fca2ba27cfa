using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.Electric;

namespace Zalvotia.Ics.Electric.Clients;

/// <summary>
/// 电箱基础信息仓储接口
/// </summary>
public interface IElectricClientRepository : IRepository<ElectricClient, Guid>
{
    /// <summary>
    /// 根据人脸编号获取实体信息
    /// </summary>
    /// <param name="faceDeviceNo"></param>
    /// <returns></returns>
    Task<ElectricClient> GetByFaceDeviceNoAsync(string faceDeviceNo);
    
    /// <summary>
    /// 获取实体信息
    /// </summary>
    /// <param name="deviceNo"></param>
    /// <returns></returns>
    Task<ElectricClient> GetByDeviceNoAsync(string deviceNo);

    /// <summary>
    /// 获取缓存中的数据
    /// </summary>
    /// <param name="deviceNo"></param>
    /// <returns></returns>
    Task<ElectricClient> GetCacheAsync(string deviceNo);

    /// <summary>
    /// 获取缓存中的数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task<ElectricClient> GetCacheAsync(Guid id);

    /// <summary>
    /// 移除缓存中的数据
    /// </summary>
    /// <param name="deviceNo"></param>
    /// <returns></returns>
    Task RemoveCacheAsync(string deviceNo);

    /// <summary>
    /// 移除缓存中的数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task RemoveCacheAsync(Guid id);

    /// <summary>
    /// 获取所有人脸识别绑定的Id
    /// </summary>
    /// <returns></returns>
    Task<Guid?[]> GetAllFaceIdAsync();
}
