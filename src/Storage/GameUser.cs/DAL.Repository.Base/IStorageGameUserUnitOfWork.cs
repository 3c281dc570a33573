namespace Sellerix.Storage.GameUser.DAL.Repository.Base;

/// <summary>
///     Saves what the GameUser repositories have added, changed or removed.
/// </summary>
public interface IStorageGameUserUnitOfWork
{
    /// <summary>
    /// Until this runs, what the repositories add or remove exists only in the tracked context.
    /// </summary>
    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}
