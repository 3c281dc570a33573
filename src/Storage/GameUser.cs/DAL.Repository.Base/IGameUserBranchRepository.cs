/*
 * Declares the branch storage jobs for game users: reading a user's branch and lists of user ids,
 * creating or updating one user's row, and removing rows by user ids or by branch.
 */
using Sellerix.Storage.GameUser.DAL.Models;

namespace Sellerix.Storage.GameUser.DAL.Repository.Base;

/// <summary>
///     Stores which branch each game user belongs to.
/// </summary>
public interface IGameUserBranchRepository
{
    /// <summary>
    /// The tests expect 0 for a user who has no row.
    /// </summary>
    Task<int> GetDefaultBranchForUserAsync(long userId, CancellationToken cancellationToken);

    Task ExecuteDeleteAsync(List<long> userIds, CancellationToken cancellation);

    GameUserBranch Create(long userId, int branchId, int created);

    [Obsolete("Please use 'CreateOrUpdateAsync'")]
    GameUserBranch CreateOrUpdate(long userId, int? branchId = null, int? created = null);

    /// <summary>
    /// Null arguments keep the stored values, and the tests expect a user with no row to get a new
    /// one.
    /// </summary>
    Task<GameUserBranch> CreateOrUpdateAsync(long userId, int? branchId = null, int? created = null,
        CancellationToken? cancellationToken = null);

    Task<List<long>> GetAllUserIdsAsync(CancellationToken cancellationToken);

    Task<List<long>> GetAllUserIdsByBranchAsync(int branchId, CancellationToken cancellationToken);

    [Obsolete("Please move all query logic to partial Repository file")]
    IQueryable<GameUserBranch> Query(long? userId = default, int? branchId = default, int? created = default);

    Task RemoveUserInBranch(int branchId, CancellationToken cancellationToken);
}
