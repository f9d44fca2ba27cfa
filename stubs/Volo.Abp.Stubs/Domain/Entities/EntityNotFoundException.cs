// Stand-in for ABP's Volo.Abp.Ddd.Domain package, which the registry does not serve.
using System;

namespace Volo.Abp.Domain.Entities;

/// <summary>
/// Thrown when an entity looked up by its id does not exist.
/// </summary>
public class EntityNotFoundException : AbpException
{
    public EntityNotFoundException(Type entityType, object? id)
        : base($"There is no such an entity. Entity type: {entityType.FullName}, id: {id}")
    {
    }
}
