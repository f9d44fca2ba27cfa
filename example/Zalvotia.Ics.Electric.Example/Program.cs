// The host's part: starts the electric module with its storage and uses the cabinet repository.
using System;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zalvotia.Ics.Electric.Clients;
using Zalvotia.Ics.Electric.EntityFrameworkCore;

// The device number comes from the first argument, with a default so the example runs without one.
var deviceNo = args.Length > 0 ? args[0] : "DEV-001";

using var application = await AbpApplicationFactory.CreateAsync<ElectricEntityFrameworkCoreModule>(options =>
    options.Configuration.BasePath = AppContext.BaseDirectory);
// Initialization runs the module's start-up, which creates the database before the repository is
// used.
await application.InitializeAsync();

using var scope = application.ServiceProvider.CreateScope();
var clientRepository = scope.ServiceProvider.GetRequiredService<IElectricClientRepository>();

// Inserting only for an unknown device number lets repeated runs reuse the stored cabinet.
if (await clientRepository.GetByDeviceNoAsync(deviceNo) == null)
{
    await clientRepository.InsertAsync(new ElectricClient(Guid.NewGuid(), null, $"Cabinet {deviceNo}", deviceNo, null, null, null, 0, null, null, null));
}

// The insert precedes this first cached lookup, so the cache holds the real cabinet, not the empty
// placeholder.
var client = await clientRepository.GetCacheAsync(deviceNo);
Console.WriteLine($"{client.DeviceNo}: {client.Name} ({client.Id})");

await application.ShutdownAsync();
