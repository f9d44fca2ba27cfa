/*
 * Tests the client record repository against a temporary SQLite database. Each test inserts
 * records for random client ids through a helper that dates each record at 08:30 on a chosen day,
 * then reads them back through GetListAsync and GetCountAsync. The tests cover keeping clients
 * apart, filtering by period, paging and sort order, and a client with no records.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zalvotia.Ics.Electric.Records;

namespace Zalvotia.Ics.Electric;

public class ElectricClientRecordRepositoryTests : ElectricTestBase
{
    private readonly IElectricClientRecordRepository _recordRepository;

    public ElectricClientRecordRepositoryTests()
    {
        _recordRepository = GetRequiredService<IElectricClientRecordRepository>();
    }

    private Task<ElectricClientRecord> InsertAsync(Guid clientId, int day)
    {
        // The day must be a valid day of January, so only 1 to 31 work here.
        var clientTime = new DateTime(2026, 1, day, 8, 30, 0);
        // The device number and the first voltage both carry the day, so day 1 gives "D1" and 221,
        // which the first test reads back.
        return _recordRepository.InsertAsync(clientId, new ElectricClientRecord(Guid.NewGuid(), clientTime, clientTime, $"D{day}", 220 + day, 220, 220, 1, 1, 1, 30, 30, 30, 0.1, 5, 5, 5) { AlertTemperatureA = true });
    }

    [Fact]
    public async Task Keeps_Each_Cabinets_Records_Apart()
    {
        var clientId = Guid.NewGuid();
        var record = await InsertAsync(clientId, 1);
        // The second record belongs to another client id and must not show up in the first
        // client's list or count.
        await InsertAsync(Guid.NewGuid(), 2);

        var read = (await _recordRepository.GetListAsync(clientId, null, null, 0, 10, "")).Single();

        Assert.Equal((record.Id, record.ClientTime, "D1", 221d, true), (read.Id, read.ClientTime, read.DeviceNo, read.VoltageA, read.AlertTemperatureA));
        Assert.Equal(1, await _recordRepository.GetCountAsync(clientId, null, null));
    }

    [Fact]
    public async Task Counts_And_Pages_A_Period_Sorted()
    {
        var clientId = Guid.NewGuid();
        // The days are inserted out of order, so the expected order can only come from the
        // repository's sorting.
        foreach (var day in new[] { 3, 1, 5, 2, 4 })
        {
            await InsertAsync(clientId, day);
        }

        // The records fall at 08:30 on days 1 to 5, so the span from the 2nd at 00:00 to the 4th
        // at 23:00 keeps days 2, 3 and 4.
        Assert.Equal(3, await _recordRepository.GetCountAsync(clientId, new DateTime(2026, 1, 2), new DateTime(2026, 1, 4, 23, 0, 0)));
        // With no start, the 23:00 end on the 3rd keeps days 1, 2 and 3.
        Assert.Equal(3, await _recordRepository.GetCountAsync(clientId, null, new DateTime(2026, 1, 3, 23, 0, 0)));

        // From the 2nd, the empty sort gives newest first (5, 4, 3, 2); skipping 1 and taking 2
        // leaves 4 and 3.
        var newestFirst = await _recordRepository.GetListAsync(clientId, new DateTime(2026, 1, 2), null, 1, 2, "");
        var oldestFirst = await _recordRepository.GetListAsync(clientId, null, null, 0, 10, "ClientTime");

        Assert.Equal(new[] { 4, 3 }, newestFirst.Select(x => x.ClientTime.Day));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, oldestFirst.Select(x => x.ClientTime.Day));
    }

    [Fact]
    public async Task A_Cabinet_Without_Records_Has_None()
    {
        var clientId = Guid.NewGuid();

        Assert.Equal(0, await _recordRepository.GetCountAsync(clientId, null, null));
        Assert.Empty(await _recordRepository.GetListAsync(clientId, null, null, 0, 10, ""));
    }
}
