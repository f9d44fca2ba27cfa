/*
 * EF Core context for the module's entities. Every table in the model is renamed to the module
 * prefix plus the entity class name and placed in the module schema.
 */
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.Electric.Alerts;
using Zalvotia.Ics.Electric.Clients;
using Zalvotia.Ics.Electric.Electrics;
using Zalvotia.Ics.Electric.Faces;

namespace Zalvotia.Ics.Electric.EntityFrameworkCore;

/// <summary>
/// 电箱数据库上下文
/// ElectricClientRecord is stored apart, in a table per cabinet (see ElectricClientRecordRepository).
/// </summary>
public class ElectricDbContext : DbContext
{
    public DbSet<ElectricClient> ElectricClients { get; set; }

    public DbSet<ElectricAlertSetting> ElectricAlertSettings { get; set; }

    public DbSet<ElectricAlertRecord> ElectricAlertRecords { get; set; }

    public DbSet<ElectricCurrentData> ElectricCurrentDatas { get; set; }

    public DbSet<ElectricRecord> ElectricRecords { get; set; }

    public DbSet<ElectricStaff> ElectricStaffs { get; set; }

    public DbSet<ElectricFaceEmployee> ElectricFaceEmployees { get; set; }

    public DbSet<ElectricFaceRecord> ElectricFaceRecords { get; set; }

    public ElectricDbContext(DbContextOptions<ElectricDbContext> options)
        : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        // 表名为前缀加实体名
        foreach (var entityType in builder.Model.GetEntityTypes())
        {
            // The name comes from the CLR class, not the DbSet property, e.g. ElectricClient
            // rather than ElectricClients, after the prefix.
            entityType.SetTableName(ElectricDbProperties.DbTablePrefix + entityType.ClrType.Name);
            entityType.SetSchema(ElectricDbProperties.DbSchema);
        }
    }
}
