// Stand-in for ABP's Volo.Abp.Ddd.Domain package, which the registry does not serve.
namespace Volo.Abp.Domain.Entities;

/// <summary>
/// An entity with a single primary key named Id.
/// </summary>
public abstract class Entity<TKey>
{
    public virtual TKey Id { get; protected set; } = default!;

    protected Entity()
    {
    }

    protected Entity(TKey id)
    {
        Id = id;
    }
}
