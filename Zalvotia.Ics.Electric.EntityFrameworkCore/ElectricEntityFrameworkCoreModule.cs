/*
 * Wires the module's storage: the context on SQLite, a memory cache and a repository for each
 * entity, then creates the database at start-up. Each custom repository is registered under its
 * own interface and again under the generic IRepository, which resolves through that interface, so
 * both give the same class.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Electric.Alerts;
using Zalvotia.Ics.Electric.Clients;
using Zalvotia.Ics.Electric.Electrics;
using Zalvotia.Ics.Electric.Faces;
using Zalvotia.Ics.Electric.Records;

namespace Zalvotia.Ics.Electric.EntityFrameworkCore;

/// <summary>
/// Stores the electric module with EF Core on the Electric connection string.
/// </summary>
[DependsOn(
    typeof(ElectricDomainModule)
)]
public class ElectricEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // The connection string is looked up by name in configuration each time a context is
        // built; AddDbContext gives one context per scope.
        context.Services.AddDbContext<ElectricDbContext>((serviceProvider, options) =>
            options.UseSqlite(serviceProvider.GetRequiredService<IConfiguration>().GetConnectionString(ElectricDbProperties.ConnectionStringName)));
        // One cache serves the whole container, which is how cached entries reach repositories in
        // other scopes.
        context.Services.AddMemoryCache();

        // These three entities get the plain generic repository, with only insert, update, get and
        // find.
        context.Services.AddTransient<IRepository<ElectricRecord, Guid>, EfCoreRepository<ElectricDbContext, ElectricRecord, Guid>>();
        context.Services.AddTransient<IRepository<ElectricStaff, Guid>, EfCoreRepository<ElectricDbContext, ElectricStaff, Guid>>();
        context.Services.AddTransient<IRepository<ElectricFaceEmployee, Guid>, EfCoreRepository<ElectricDbContext, ElectricFaceEmployee, Guid>>();
        context.Services.AddTransient<IElectricClientRepository, ElectricClientRepository>();
        // Forwards to the interface registration, so asking for the generic repository yields
        // ElectricClientRepository with its cache methods.
        context.Services.AddTransient<IRepository<ElectricClient, Guid>>(serviceProvider => serviceProvider.GetRequiredService<IElectricClientRepository>());
        context.Services.AddTransient<IElectricAlertSettingRepository, ElectricAlertSettingRepository>();
        context.Services.AddTransient<IRepository<ElectricAlertSetting, Guid>>(serviceProvider => serviceProvider.GetRequiredService<IElectricAlertSettingRepository>());
        context.Services.AddTransient<IElectricAlertRecordRepository, ElectricAlertRecordRepository>();
        context.Services.AddTransient<IRepository<ElectricAlertRecord, Guid>>(serviceProvider => serviceProvider.GetRequiredService<IElectricAlertRecordRepository>());
        context.Services.AddTransient<IElectricCurrentDataRepository, ElectricCurrentDataRepository>();
        context.Services.AddTransient<IRepository<ElectricCurrentData, string>>(serviceProvider => serviceProvider.GetRequiredService<IElectricCurrentDataRepository>());
        context.Services.AddTransient<IElectricFaceRecordRepository, ElectricFaceRecordRepository>();
        context.Services.AddTransient<IRepository<ElectricFaceRecord, Guid>>(serviceProvider => serviceProvider.GetRequiredService<IElectricFaceRecordRepository>());
        // Registered only under its own interface, as it works on raw per-cabinet tables rather
        // than an entity of the context.
        context.Services.AddTransient<IElectricClientRecordRepository, ElectricClientRecordRepository>();
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        using var scope = context.ServiceProvider.CreateScope();
        // EnsureCreated builds the database from the model when none exists and leaves an existing
        // one unchanged. The per-cabinet record tables are not in the model;
        // ElectricClientRecordRepository creates them later.
        scope.ServiceProvider.GetRequiredService<ElectricDbContext>().Database.EnsureCreated();
    }
}
