// Stand-in for ABP's Volo.Abp.Ddd.Domain package, which the registry does not serve.
using System.Threading;
using System.Threading.Tasks;

namespace Volo.Abp.Domain.Repositories;

/// <summary>
/// The generic repository of an entity with a single primary key: the members the project calls.
/// </summary>
public interface IRepository<TEntity, TKey>
    where TEntity : class
{
    Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    /// <summary>
    /// The entity with that id; throws EntityNotFoundException when there is none.
    /// </summary>
    Task<TEntity> GetAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default);

    /// <summary>
    /// The entity with that id, or null.
    /// </summary>
    Task<TEntity?> FindAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default);
}
