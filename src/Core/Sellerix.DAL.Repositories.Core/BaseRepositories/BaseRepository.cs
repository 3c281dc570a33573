using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Sellerix.DAL.Repositories.Core.DbHelper;

namespace Sellerix.DAL.Repositories.Core.BaseRepositories;

/// <summary>
///     The base of the repositories of one entity type: changes are tracked by the context
///     and written when the caller saves it.
/// </summary>
public abstract class BaseRepository<TEntity, TKey>
    where TEntity : class
{
    protected BaseRepository(IEFDbContext dbContext)
    {
        DbSet = dbContext.Set<TEntity>();
    }

    protected DbSet<TEntity> DbSet { get; }

    protected TEntity Add(TEntity entity)
    {
        return DbSet.Add(entity).Entity;
    }

    protected void Remove(IEnumerable<TEntity> entities)
    {
        DbSet.RemoveRange(entities);
    }

    /// <summary>
    /// This queries the database. When no row matches, the entity from CreateDefault is returned,
    /// and it is not added here.
    /// </summary>
    protected TEntity FindOrCreate(TKey key)
    {
        return DbSet.FirstOrDefault(ByPk(key)) ?? CreateDefault(key);
    }

    protected async Task<TEntity> FindOrCreateAsync(TKey key, CancellationToken? cancellationToken)
    {
        // A null token means no cancellation.
        return await DbSet.FirstOrDefaultAsync(ByPk(key), cancellationToken ?? CancellationToken.None)
               ?? CreateDefault(key);
    }

    protected abstract TEntity CreateDefault(TKey key);

    /// <summary>
    /// This runs inside a database query, so the expression must translate to SQL.
    /// </summary>
    protected abstract Expression<Func<TEntity, bool>> ByPk(TKey key);
}
