// Stand-in for ABP's Volo.Abp.EntityFrameworkCore package, which the registry does not serve.
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Entities;

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore;

/// <summary>
/// The generic repository behind IRepository, handing the work to EF Core. As ABP's repository
/// called outside a unit of work, each call that writes saves before it returns.
/// </summary>
public class EfCoreRepository<TDbContext, TEntity, TKey> : IRepository<TEntity, TKey>
    where TDbContext : DbContext
    where TEntity : class
{
    private readonly TDbContext _dbContext;

    public EfCoreRepository(TDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    protected Task<TDbContext> GetDbContextAsync()
    {
        return Task.FromResult(_dbContext);
    }

    protected Task<DbSet<TEntity>> GetDbSetAsync()
    {
        return Task.FromResult(_dbContext.Set<TEntity>());
    }

    public virtual async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        var savedEntity = (await _dbContext.Set<TEntity>().AddAsync(entity, cancellationToken)).Entity;
        await _dbContext.SaveChangesAsync(cancellationToken);
        return savedEntity;
    }

    public virtual async Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        var updatedEntity = _dbContext.Update(entity).Entity;
        await _dbContext.SaveChangesAsync(cancellationToken);
        return updatedEntity;
    }

    public virtual async Task<TEntity> GetAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default)
    {
        return await FindAsync(id, includeDetails, cancellationToken) ?? throw new EntityNotFoundException(typeof(TEntity), id);
    }

    public virtual async Task<TEntity?> FindAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default)
    {
        return await _dbContext.Set<TEntity>().FindAsync(new object?[] { id }, cancellationToken);
    }
}
