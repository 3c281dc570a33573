/*
 * Creates dbo.GameUserBranches with three non-null columns and a primary key on UserId, and drops
 * the table again on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.Migrations;

/// <inheritdoc />
public partial class Init : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column types and the key name match the context's OnModelCreating. A change on
        // either side needs a new migration.
        migrationBuilder.CreateTable(
            "GameUserBranches",
            table => new
            {
                UserId = table.Column<long>("bigint", nullable: false),
                BranchId = table.Column<int>("integer", nullable: false),
                Created = table.Column<int>("integer", nullable: false)
            },
            "dbo",
            constraints: table => { table.PrimaryKey("PK_dbo.GameUserBranches", x => x.UserId); });
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropTable(
            "GameUserBranches",
            "dbo");
    }
}
