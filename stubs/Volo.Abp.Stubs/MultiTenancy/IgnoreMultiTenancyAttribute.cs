// Stand-in for ABP's Volo.Abp.MultiTenancy package, which the registry does not serve.
using System;

namespace Volo.Abp.MultiTenancy;

/// <summary>
/// Marks a class that ABP's automatic tenant handling leaves alone.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property)]
public class IgnoreMultiTenancyAttribute : Attribute
{
}
