/*
 * Records the model as it stood after the last migration. EF Core compares this with the current
 * context model to work out what a new migration must change. It matches the Init target model:
 * one entity with a long UserId key and two integer columns, stored in dbo.GameUserBranches.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.DBHelpers;

#nullable disable

namespace Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.Migrations;

[DbContext(typeof(GameUserNpgsqlEFContext))]
internal class NpgsqlEFContextModelSnapshot : ModelSnapshot
{
    protected override void BuildModel(ModelBuilder modelBuilder)
    {
        modelBuilder
            .HasAnnotation("ProductVersion", "7.0.11")
            .HasAnnotation("Relational:MaxIdentifierLength", 63);

        // Sets identity-by-default as the provider's model-wide strategy for generating values.
        NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

        modelBuilder.Entity("Sellerix.Storage.GameUser.DAL.Models.GameUserBranch", b =>
        {
            b.Property<long>("UserId")
                .HasColumnType("bigint");

            b.Property<int>("BranchId")
                .HasColumnType("integer");

            b.Property<int>("Created")
                .HasColumnType("integer");

            b.HasKey("UserId")
                .HasName("PK_dbo.GameUserBranches");

            b.ToTable("GameUserBranches", "dbo");
        });
    }
}
