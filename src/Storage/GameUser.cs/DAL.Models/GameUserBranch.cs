/*
 * Holds one game user's branch and Created value, which change after construction only through
 * Update.
 */
namespace Sellerix.Storage.GameUser.DAL.Models;

/// <summary>
///     The branch that a game user belongs to.
/// </summary>
public class GameUserBranch
{
    public GameUserBranch(long userId)
    {
        UserId = userId;
    }

    public GameUserBranch(long userId, int branchId, int created) : this(userId)
    {
        BranchId = branchId;
        Created = created;
    }

    public long UserId { get; private set; }

    public int BranchId { get; private set; }

    public int Created { get; private set; }

    /// <summary>
    /// A null argument keeps the current value: Update(20, null) sets BranchId to 20 and leaves
    /// Created as it was.
    /// </summary>
    public void Update(int? branchId, int? created)
    {
        BranchId = branchId ?? BranchId;
        Created = created ?? Created;
    }
}
