/*
 * Runs the branch repository against the database named by the shipped settings. The constructor
 * migrates, empties the table with a direct delete, then stages three rows through the shared
 * context and saves them. Users 1 and 2 go in branch 10 and user 3 in branch 20, so each test
 * starts from the same data. Checks read through a fresh context, so they see what the database
 * holds rather than what the shared context tracks.
 */
using Microsoft.EntityFrameworkCore;
using Sellerix.Storage.GameUser.DAL.Repository.Base;
using Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.Repositories;
using Xunit;

namespace Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.Tests;

#pragma warning disable CS0618 // the obsolete CreateOrUpdate and Query are jobs of their own

/// <summary>
///     Runs the repository's jobs against the PostgreSQL of the shipped settings; the tests of this class
///     share its database and run one after another.
/// </summary>
public class GameUserBranchRepositoryTests
{
    private readonly GameUserNpgsqlEFContext _context = NewContext();
    private readonly GameUserBranchRepository _repository;

    public GameUserBranchRepositoryTests()
    {
        _context.Database.Migrate();
        // ExecuteDelete runs as one SQL statement straight away, without tracking, so rows left by
        // earlier tests are gone before the seed rows are added.
        _context.GameUserBranches.ExecuteDelete();
        _repository = new GameUserBranchRepository(_context);
        _repository.Create(1, 10, 100);
        _repository.Create(2, 10, 200);
        _repository.Create(3, 20, 100);
        // Wait() is used because a constructor cannot await.
        SaveAsync(_context).Wait();
    }

    private static GameUserNpgsqlEFContext NewContext()
    {
        return new GameUserNpgsqlEFContextDesignFactory().CreateDbContext([]);
    }

    private static Task SaveAsync(IStorageGameUserUnitOfWork unitOfWork)
    {
        return unitOfWork.SaveChangesAsync(CancellationToken.None);
    }

    private static async Task<List<long>> StoredUserIdsAsync()
    {
        // A new context per call keeps the shared context's tracked, unsaved changes out of the
        // result.
        await using var context = NewContext();
        var userIds = await new GameUserBranchRepository(context).GetAllUserIdsAsync(CancellationToken.None);
        return userIds.Order().ToList();
    }

    [Fact]
    public async Task Create_StoresTheBranchThatGetDefaultBranchForUserReads()
    {
        await using var context = NewContext();
        var repository = new GameUserBranchRepository(context);

        Assert.Equal(10, await repository.GetDefaultBranchForUserAsync(1, CancellationToken.None));
        Assert.Equal(20, await repository.GetDefaultBranchForUserAsync(3, CancellationToken.None));
        // User 4 has no row, so the read is expected to return 0.
        Assert.Equal(0, await repository.GetDefaultBranchForUserAsync(4, CancellationToken.None));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task CreateOrUpdate_CreatesAMissingRowAndKeepsTheValuesNotGiven(bool async)
    {
        // (4, 30, 400) adds a row. (1, 20, null) moves user 1 to branch 20 and keeps Created 100.
        // (2, null, 300) keeps branch 10 and sets Created to 300. Together they give the rows
        // expected below.
        foreach (var (userId, branchId, created) in new (long, int?, int?)[] { (4, 30, 400), (1, 20, null), (2, null, 300) })
        {
            var entry = async
                ? await _repository.CreateOrUpdateAsync(userId, branchId, created)
                : _repository.CreateOrUpdate(userId, branchId, created);
            Assert.Equal(userId, entry.UserId);
        }

        await SaveAsync(_context);

        await using var context = NewContext();
        var stored = await context.GameUserBranches.OrderBy(x => x.UserId)
            .Select(x => new { x.UserId, x.BranchId, x.Created }).ToListAsync();
        Assert.Equal(new[] { (1L, 20, 100), (2L, 10, 300), (3L, 20, 100), (4L, 30, 400) },
            stored.Select(x => (x.UserId, x.BranchId, x.Created)));
    }

    [Fact]
    public async Task UserIdListings_ReturnTheUsersThatMatch()
    {
        await using var context = NewContext();
        var repository = new GameUserBranchRepository(context);

        Assert.Equal([1, 2, 3], await StoredUserIdsAsync());
        Assert.Equal([1, 2], (await repository.GetAllUserIdsByBranchAsync(10, CancellationToken.None)).Order());
        // Of users 1 and 2 in branch 10, only user 1 has Created 100.
        Assert.Equal([1], repository.Query(branchId: 10, created: 100).Select(x => x.UserId));
        Assert.Equal([3], repository.Query(userId: 3, created: 100).Select(x => x.UserId));
    }

    [Fact]
    public async Task RemoveUserInBranch_RemovesThatBranchsUsersOnSave()
    {
        await _repository.RemoveUserInBranch(10, CancellationToken.None);
        // Before the save the removal is only staged, so all three users are still stored.
        Assert.Equal([1, 2, 3], await StoredUserIdsAsync());

        await SaveAsync(_context);
        Assert.Equal([3], await StoredUserIdsAsync());
    }

    [Fact]
    public async Task ExecuteDeleteAsync_DeletesTheGivenUsersAtOnce()
    {
        // The test reads without saving and expects the rows gone as soon as the call returns,
        // unlike RemoveUserInBranch.
        await _repository.ExecuteDeleteAsync([1, 3], CancellationToken.None);

        Assert.Equal([2], await StoredUserIdsAsync());
    }
}
