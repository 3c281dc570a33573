/*
 * Builds a context of the derived type for Entity Framework's design-time tools and for other
 * callers. CreateDbContext reads appsettings.json from the folder of the derived factory's
 * assembly and lays the optional per-type file over it. It then takes the named connection string
 * and sets up Npgsql with the given migrations history table and schema. Finally it passes the
 * options to the derived CreateInstance, which makes the context.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;

namespace Sellerix.DAL.NpgsqlEF.DbContextFactory;

/// <summary>
///     Creates an Npgsql context from the connection string in appsettings.json beside the built factory,
///     with appsettings.{configurationProviderType}.json laid over it where that type is set.
/// </summary>
public abstract class NpgsqlEFContextWithJsonConfigDesignFactory<TContext> : IDesignTimeDbContextFactory<TContext>
    where TContext : DbContext
{
    private readonly string _connectionStringName;
    private readonly string _migrationsHistoryTable;
    private readonly string _migrationsHistorySchema;
    private readonly string _configurationProviderType;

    protected NpgsqlEFContextWithJsonConfigDesignFactory(string connectionStringName, string migrationsHistoryTable,
        string migrationsHistorySchema, string configurationProviderType)
    {
        _connectionStringName = connectionStringName;
        _migrationsHistoryTable = migrationsHistoryTable;
        _migrationsHistorySchema = migrationsHistorySchema;
        _configurationProviderType = configurationProviderType;
    }

    public TContext CreateDbContext(string[] args)
    {
        var configurationBuilder = new ConfigurationBuilder()
            .SetBasePath(Path.GetDirectoryName(GetType().Assembly.Location))
            .AddJsonFile("appsettings.json");

        if (_configurationProviderType != null)
        {
            // The true argument makes this file optional, so a missing per-type file is skipped,
            // while a missing appsettings.json fails on Build. Keys in this later file win over
            // appsettings.json.
            configurationBuilder.AddJsonFile($"appsettings.{_configurationProviderType}.json", true);
        }

        var connectionString = configurationBuilder.Build().GetConnectionString(_connectionStringName);
        var dbContextOptionsBuilder = new DbContextOptionsBuilder<TContext>().UseNpgsql(connectionString,
            npgsql => npgsql.MigrationsHistoryTable(_migrationsHistoryTable, _migrationsHistorySchema));

        return CreateInstance(dbContextOptionsBuilder);
    }

    protected abstract TContext CreateInstance(DbContextOptionsBuilder<TContext> dbContextOptionsBuilder);
}
