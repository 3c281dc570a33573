/*
 * Reads and writes each user's branch row through the base repository's DbSet, Add, Remove and
 * find-or-create helpers. QueryInternal builds every read by adding optional filters on user,
 * branch and created value. ExecuteDeleteAsync sends one DELETE straight to the database without
 * loading rows. RemoveUserInBranch instead loads the matching rows and passes them to Remove.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Sellerix.DAL.Repositories.Core.BaseRepositories;
using Sellerix.DAL.Repositories.Core.DbHelper;
using Sellerix.Storage.GameUser.DAL.Models;
using Sellerix.Storage.GameUser.DAL.Repository.Base;
using Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.Repositories;

public class GameUserBranchRepository : BaseRepository<GameUserBranch, long>,
    IGameUserBranchRepository
{
    private GameUserNpgsqlEFContext _context;

    public GameUserBranchRepository(GameUserNpgsqlEFContext dbContext) : base(dbContext)
    {
        _context = dbContext;
    }

    public Task<int> GetDefaultBranchForUserAsync(long userId, CancellationToken cancellationToken)
    {
        // Returns 0 when the user has no row, because FirstOrDefault on an int yields its default.
        // Callers cannot tell this apart from a stored branch id of 0.
        return QueryInternal(userId).AsNoTracking()
            .Select(x => x.BranchId)
            .FirstOrDefaultAsync(cancellationToken);
    }

    public async Task ExecuteDeleteAsync(List<long> userIds,
        CancellationToken cancellation)
    {
        // userIds.Contains is translated into an SQL membership test over the list, so an empty
        // list deletes nothing.
        await _context.GameUserBranches
            .Where(u => userIds.Contains(u.UserId))
            .ExecuteDeleteAsync(cancellation);
    }

    public GameUserBranch Create(long userId, int branchId, int created)
    {
        return Add(new GameUserBranch(userId, branchId, created));
    }

    /// <summary>
    /// Builds the row that is added when no row exists for userId, using the entity's
    /// single-argument constructor.
    /// </summary>
    protected override GameUserBranch CreateDefault(long userId)
    {
        return Add(new GameUserBranch(userId));
    }

    [Obsolete("Please use 'CreateOrUpdateAsync'")]
    public GameUserBranch CreateOrUpdate(long userId, int? branchId = null,
        int? created = null)
    {
        var entry = FindOrCreate(userId);
        entry.Update(branchId, created);

        return entry;
    }

    public async Task<GameUserBranch> CreateOrUpdateAsync(long userId,
        int? branchId = null, int? created = null, CancellationToken? cancellationToken = null)
    {
        var entry = await FindOrCreateAsync(userId, cancellationToken);
        // Null arguments are passed on to Update, so a caller can change one field and leave the
        // other. Nothing here saves the entry.
        entry.Update(branchId, created);

        return entry;
    }

    public Task<List<long>> GetAllUserIdsAsync(CancellationToken cancellationToken)
    {
        // Projects only the key column, so no entities are materialised.
        return QueryInternal().Select(x => x.UserId).ToListAsync(cancellationToken);
    }

    public Task<List<long>> GetAllUserIdsByBranchAsync(int branchId,
        CancellationToken cancellationToken)
    {
        return QueryInternal(branchId: branchId).AsNoTracking()
            .Select(x => x.UserId)
            .ToListAsync(cancellationToken);
    }

    private IQueryable<GameUserBranch> QueryInternal(long? userId = default,
        int? branchId = default,
        int? created = default)
    {
        // Each filter that has a value is ANDed onto the query, and with no arguments every row is
        // returned. For example, branchId 3 alone gives WHERE BranchId = 3.
        IQueryable<GameUserBranch> entries = DbSet;

        if (userId.HasValue)
        {
            entries = entries.Where(entry => entry.UserId == userId.Value);
        }

        if (branchId.HasValue)
        {
            entries = entries.Where(entry => entry.BranchId == branchId.Value);
        }

        if (created.HasValue)
        {
            entries = entries.Where(entry => entry.Created == created.Value);
        }

        return entries;
    }

    [Obsolete("Please move all query logic to partial Repository file")]
    public IQueryable<GameUserBranch> Query(long? userId = default,
        int? branchId = default,
        int? created = default)
    {
        return QueryInternal(userId, branchId, created);
    }

    protected override Expression<Func<GameUserBranch, bool>> ByPk(long userId)
    {
        // Primary-key predicate that matches on UserId, the table's key.
        return x => x.UserId == userId;
    }

    public async Task RemoveUserInBranch(int branchId, CancellationToken cancellationToken)
    {
        // Reads every row of the branch into memory before removing them.
        var result = await QueryInternal(branchId: branchId).ToListAsync(cancellationToken);
        Remove(result);
    }
}
