using System;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Electric.Electrics;

/// <summary>
/// 保电人员表
/// </summary>
public class ElectricStaff : Entity<Guid>
{
    /// <summary>
    /// 姓名
    /// </summary>
    [MaxLength(64)]
    public string Name { get; set; }

    /// <summary>
    /// 联系方式
    /// </summary>
    [MaxLength(2048)]
    public string? Remark { get; set; }

    /// <summary>
    /// 图片
    /// </summary>
    [MaxLength(2048)]
    public string? Img { get; set; }
}
