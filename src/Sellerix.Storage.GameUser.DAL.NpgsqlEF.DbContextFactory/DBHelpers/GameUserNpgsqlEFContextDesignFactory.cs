/*
 * Supplies GameUserNpgsqlEFContext instances through a generic base factory, handing it a
 * connection string name, a migrations history table name, a schema name and a configuration
 * provider type, while CreateInstance turns the options builder the base passes in into the
 * context.
 */
using Sellerix.Configuration;
using Sellerix.DAL.NpgsqlEF.DbContextFactory;
using Microsoft.EntityFrameworkCore;

namespace Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.DBHelpers
{
    public class GameUserNpgsqlEFContextDesignFactory : NpgsqlEFContextWithJsonConfigDesignFactory<GameUserNpgsqlEFContext>
    {
        /// <summary>
        /// The parameterless constructor fixes the connection string name to
        /// StorageGameUserEntities.
        /// </summary>
        public GameUserNpgsqlEFContextDesignFactory() : this("StorageGameUserEntities")
        {
        }

        public GameUserNpgsqlEFContextDesignFactory(string connectionStringName) : base(connectionStringName, "__EFMigrationsHistory", "dbo", ConfigurationVariables.ConfigurationProviderTypeValue)
        {
        }

        protected override GameUserNpgsqlEFContext CreateInstance(DbContextOptionsBuilder<GameUserNpgsqlEFContext> dbContextOptionsBuilder)
        {
            return new GameUserNpgsqlEFContext(dbContextOptionsBuilder.Options);
        }
    }
}
