using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Sellerix.DAL.Repositories.Core.DbHelper;

/// <summary>
///     The base of the Entity Framework contexts that the repositories work on.
/// </summary>
public abstract class BaseEntityContext : DbContext, IEFDbContext
{
    protected BaseEntityContext(DbContextOptions options, ILogger logger)
        : base(options)
    {
    }

    /// <summary>
    /// Every subclass must say how a name-to-value dictionary becomes its parameter array.
    /// </summary>
    protected abstract object[] CreateParameters(Dictionary<string, object> dictionary);
}
