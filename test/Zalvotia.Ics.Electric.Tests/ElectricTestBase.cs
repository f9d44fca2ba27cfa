/*
 * Gives each test its own application and SQLite file, resolves services from one shared scope,
 * and removes both afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zalvotia.Ics.Electric.EntityFrameworkCore;

namespace Zalvotia.Ics.Electric;

/// <summary>
/// Starts the application with ElectricEntityFrameworkCoreModule on a temporary SQLite database.
/// </summary>
public abstract class ElectricTestBase : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh database file.
    /// </summary>
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"electric-{Guid.NewGuid():N}.db");
    private readonly IAbpApplicationWithInternalServiceProvider _application;
    private readonly IServiceScope _scope;

    protected ElectricTestBase()
    {
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["ConnectionStrings:Electric"] = $"Data Source={_databasePath}"
            })
            .Build();
        // The replaced configuration supplies the Electric connection string that points the
        // module at the temporary file.
        _application = AbpApplicationFactory.Create<ElectricEntityFrameworkCoreModule>(options =>
            options.Services.ReplaceConfiguration(configuration));
        _application.Initialize();
        // Services resolved through GetRequiredService all come from this one scope, so they share
        // one DbContext.
        _scope = _application.ServiceProvider.CreateScope();
    }

    protected T GetRequiredService<T>() where T : notnull
    {
        return _scope.ServiceProvider.GetRequiredService<T>();
    }

    /// <summary>
    /// A new scope, with a DbContext of its own, to read what was saved.
    /// </summary>
    protected IServiceScope CreateScope()
    {
        return _application.ServiceProvider.CreateScope();
    }

    public void Dispose()
    {
        _scope.Dispose();
        _application.Dispose();
        // Pooled SQLite connections can keep the file open, so the pools are cleared before the
        // file is deleted.
        SqliteConnection.ClearAllPools();
        File.Delete(_databasePath);
    }
}
