using Microsoft.EntityFrameworkCore;

namespace Sellerix.DAL.Repositories.Core.DbHelper;

/// <summary>
///     What a repository needs from an Entity Framework context: the set of an entity type.
/// </summary>
public interface IEFDbContext
{
    /// <summary>
    /// DbContext.Set already has this signature, so contexts satisfy it without extra code.
    /// </summary>
    DbSet<TEntity> Set<TEntity>() where TEntity : class;
}
