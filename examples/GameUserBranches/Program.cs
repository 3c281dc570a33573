// Stores each userId:branchId pair given, then prints each user's default branch and each branch's users.
using Microsoft.EntityFrameworkCore;
using Sellerix.Storage.GameUser.DAL.Repository.Base;
using Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.Repositories;

// Each argument must look like userId:branchId, so "5:10" gives (5, 10). An argument with no colon
// throws IndexOutOfRangeException and a non-number throws FormatException, and either happens
// before any context exists.
var pairs = args.Select(arg => arg.Split(':')).Select(pair => (UserId: long.Parse(pair[0]), BranchId: int.Parse(pair[1]))).ToList();

await using var context = new GameUserNpgsqlEFContextDesignFactory().CreateDbContext([]);
// Migrating first makes sure the table exists before the repository touches it.
await context.Database.MigrateAsync();
IGameUserBranchRepository repository = new GameUserBranchRepository(context);
foreach (var (userId, branchId) in pairs)
{
    await repository.CreateOrUpdateAsync(userId, branchId);
}

// The context serves as the unit of work for the repository built on it, so this save writes the
// rows created or updated above before the reads below.
IStorageGameUserUnitOfWork unitOfWork = context;
await unitOfWork.SaveChangesAsync();

foreach (var (userId, _) in pairs)
{
    Console.WriteLine($"user {userId}: branch {await repository.GetDefaultBranchForUserAsync(userId, default)}");
}

// Distinct lists each branch once, even when several pairs name it.
foreach (var branchId in pairs.Select(pair => pair.BranchId).Distinct())
{
    var userIds = await repository.GetAllUserIdsByBranchAsync(branchId, default);
    Console.WriteLine($"branch {branchId}: users {string.Join(", ", userIds.Order())}");
}
