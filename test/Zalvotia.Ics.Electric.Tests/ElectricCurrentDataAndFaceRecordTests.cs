/*
 * Tests that current data keeps a single row per device, holding the latest reading and served
 * through a cache, and that face check-ins can be listed by period.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zalvotia.Ics.Electric.Electrics;
using Zalvotia.Ics.Electric.Faces;

namespace Zalvotia.Ics.Electric;

public class ElectricCurrentDataAndFaceRecordTests : ElectricTestBase
{
    private static ElectricCurrentData NewCurrentData(string deviceNo, double voltage)
    {
        // The device number fills both the first and the fourth argument, and the voltage fills
        // several readings, including VoltageA.
        return new ElectricCurrentData(deviceNo, DateTime.Now, DateTime.Now, deviceNo, voltage, voltage, voltage, 1, 1, 1, 30, 30, 30, 30, 0, voltage, 30, 1, 1, 1);
    }

    [Fact]
    public async Task Keeps_One_Row_With_The_Latest_Reading_Of_A_Device()
    {
        var currentDataRepository = GetRequiredService<IElectricCurrentDataRepository>();
        Assert.Null(await currentDataRepository.GetCacheAsync("D1"));

        await currentDataRepository.InsertOrUpdateAsync(NewCurrentData("D1", 220));
        // The second call uses the same device number, so it replaces the first reading instead of
        // adding a row.
        await currentDataRepository.InsertOrUpdateAsync(NewCurrentData("D1", 230));

        Assert.Equal(230, (await currentDataRepository.GetCacheAsync("D1")).VoltageA);
        // A new scope has its own DbContext, so the rows are read from the database rather than
        // from entities the first context tracks.
        using var scope = CreateScope();
        var rows = await scope.ServiceProvider.GetRequiredService<IElectricCurrentDataRepository>().GetAllListAsync();
        Assert.Equal(("D1", 230d), rows.Select(x => (x.DeviceNo, x.VoltageA)).Single());
    }

    [Fact]
    public async Task Lists_The_Check_Ins_Of_A_Period()
    {
        var faceRecordRepository = GetRequiredService<IElectricFaceRecordRepository>();
        foreach (var day in new[] { 6, 1, 5 })
        {
            // Check-ins are made on days 6, 1 and 5, and only the employee code records which day
            // each one is.
            await faceRecordRepository.InsertAsync(new ElectricFaceRecord(Guid.NewGuid(), null, new DateTime(2026, 1, day), "F1", null, $"E{day}", null, null, null));
        }

        var list = await faceRecordRepository.GetAllListAsync(new DateTime(2026, 1, 2), new DateTime(2026, 1, 10));

        // Day 1 falls before the period, and E5 comes before E6 even though day 6 was inserted
        // first.
        Assert.Equal(new[] { "E5", "E6" }, list.Select(x => x.EmployeeCode));
    }
}
