/*
 * Builds the EF Core model that maps GameUserBranch rows to the dbo.GameUserBranches table, keyed
 * by UserId. It also overrides CreateParameters to turn name/value dictionaries into Npgsql
 * parameters. One instance serves as the context interface for the single DbSet and as the storage
 * unit of work.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Npgsql;
using Sellerix.DAL.Repositories.Core.DbHelper;
using Sellerix.Storage.GameUser.DAL.Models;
using Sellerix.Storage.GameUser.DAL.Repository.Base;
using System.Collections.Generic;
using System.Linq;

namespace Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.DBHelpers;

public interface IGameUserNpgsqlEFContext : IEFDbContext
{
    DbSet<GameUserBranch> GameUserBranches { get; set; }
}

/// <summary>
///     Represents the Entity Framework database context for managing game user
///     branches in the PostgreSQL database.
/// </summary>
public class GameUserNpgsqlEFContext : BaseEntityContext, IGameUserNpgsqlEFContext, IStorageGameUserUnitOfWork
{
    public GameUserNpgsqlEFContext(DbContextOptions<GameUserNpgsqlEFContext> options, ILogger<GameUserNpgsqlEFContext> logger = null)
        : base(options, logger)
    {
    }

    public DbSet<GameUserBranch> GameUserBranches { get; set; }

    /// <inheritdoc />
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<GameUserBranch>(entity =>
        {
            entity.HasKey(e => e.UserId).HasName("PK_dbo.GameUserBranches");

            entity.ToTable("GameUserBranches","dbo");

            // The caller supplies the UserId. Without this, EF's convention would treat a long key
            // as generated by the database.
            entity.Property(e => e.UserId).ValueGeneratedNever();
        });
    }

    protected override object[] CreateParameters(Dictionary<string, object> dictionary)
    {
        // Each dictionary entry becomes one parameter named by its key, so an empty dictionary
        // yields an empty array.
        return dictionary.Select(x => new NpgsqlParameter(x.Key, x.Value)).ToArray();
    }
}
