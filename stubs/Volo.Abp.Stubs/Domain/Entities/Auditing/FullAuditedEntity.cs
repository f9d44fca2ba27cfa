// Stand-in for ABP's Volo.Abp.Ddd.Domain package, which the registry does not serve.
namespace Volo.Abp.Domain.Entities.Auditing;

/// <summary>
/// An entity with audit fields; the project reads none of them, so only the entity itself is kept.
/// </summary>
public abstract class FullAuditedEntity<TKey> : Entity<TKey>
{
    protected FullAuditedEntity()
    {
    }

    protected FullAuditedEntity(TKey id)
        : base(id)
    {
    }
}
