using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.DBHelpers;

#nullable disable

namespace Sellerix.Storage.GameUser.DAL.Repository.NpgsqlEF.Migrations;

[DbContext(typeof(GameUserNpgsqlEFContext))]
[Migration("20231013140218_Init")]
partial class Init
{
    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
        modelBuilder
            .HasAnnotation("ProductVersion", "7.0.11")
            .HasAnnotation("Relational:MaxIdentifierLength", 63);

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
