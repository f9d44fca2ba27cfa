/*
 * Tests the alert repositories resolved from the container. It covers the setting cache, how
 * readings open, raise and keep an episode, how closing one makes the next reading open another,
 * and the period list and reports. Each test works on new ids, so its records stay apart from
 * other tests'.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Xunit;
using Zalvotia.Ics.Electric.Alerts;
using Zalvotia.Ics.Electric.Enums;

namespace Zalvotia.Ics.Electric;

public class ElectricAlertRepositoryTests : ElectricTestBase
{
    private readonly IElectricAlertRecordRepository _recordRepository;

    public ElectricAlertRepositoryTests()
    {
        _recordRepository = GetRequiredService<IElectricAlertRecordRepository>();
    }

    /// <summary>
    /// Only the name varies between calls, which lets the cache test tell the saved copy from the
    /// cached one.
    /// </summary>
    private static ElectricAlertSetting NewSetting(Guid id, string name)
    {
        return new ElectricAlertSetting(id, null, name, 50, 60, 70, 200, 190, 180, 240, 250, 260, 10, 20, 30, 1, 2, 3, null, null, null, 300, 60, 600);
    }

    /// <summary>
    /// Each reading carries a new alert id and no tenant; only the value and thresholds affect the
    /// grading.
    /// </summary>
    private Task<ElectricAlertRecord> UpdateAsync(Guid clientId, ElectricAlertType alertType, double newValue, double value1, double value2, double value3)
    {
        return _recordRepository.UpdateAlertRecordAsync(null, clientId, Guid.NewGuid(), "Default", alertType, newValue, value1, value2, value3);
    }

    [Fact]
    public async Task Reads_A_Configuration_Through_The_Cache()
    {
        var settingRepository = GetRequiredService<IElectricAlertSettingRepository>();
        var id = Guid.NewGuid();
        await settingRepository.InsertAsync(NewSetting(id, "Saved"));

        // The edited copy is only cached, not saved, yet GetCacheAsync returns it.
        await settingRepository.SetCacheAsync(id, NewSetting(id, "Edited"));
        Assert.Equal("Edited", (await settingRepository.GetCacheAsync(id)).Name);

        // After removal the cache reloads from the database, which still has the saved name.
        await settingRepository.RemoveCacheAsync(id);
        Assert.Equal("Saved", (await settingRepository.GetCacheAsync(id)).Name);
    }

    [Fact]
    public async Task Raises_An_Open_Episode_Only_For_A_Worse_Value()
    {
        var clientId = Guid.NewGuid();

        // 55 crosses only 50, so the episode opens at level 1 with 55 as its peak.
        var opened = await UpdateAsync(clientId, ElectricAlertType.Temperature, 55, 50, 60, 70);
        Assert.Equal((1, 55d, false), (opened.MaxAlertLevel, opened.MaxAlertValue, opened.IsClosed));
        Assert.Equal(opened.BeginTime, opened.SmsLastSendTime);

        // 72 crosses all three thresholds and raises the peak to 72 at level 3; 52 is lower, so it
        // changes neither.
        var raised = await UpdateAsync(clientId, ElectricAlertType.Temperature, 72, 50, 60, 70);
        var milder = await UpdateAsync(clientId, ElectricAlertType.Temperature, 52, 50, 60, 70);

        Assert.Equal(opened.Id, raised.Id);
        Assert.Equal(opened.Id, milder.Id);
        Assert.Equal((3, 72d), (milder.MaxAlertLevel, milder.MaxAlertValue));
        // The cache holds the very instance last returned, while another alert type of the same
        // cabinet has no entry.
        Assert.Same(milder, await _recordRepository.GetCacheAsync(clientId, ElectricAlertType.Temperature));
        Assert.Null(await _recordRepository.GetCacheAsync(clientId, ElectricAlertType.Current));
    }

    [Fact]
    public async Task Counts_Under_Voltage_Levels_Downward()
    {
        var clientId = Guid.NewGuid();

        var opened = await UpdateAsync(clientId, ElectricAlertType.MinVoltage, 205, 200, 190, 180);
        Assert.Equal(0, opened.MaxAlertLevel);

        // 185 is at or below 200 and 190 but above 180, giving level 2; 199 is not lower than 185,
        // so the peak stays.
        await UpdateAsync(clientId, ElectricAlertType.MinVoltage, 185, 200, 190, 180);
        var higher = await UpdateAsync(clientId, ElectricAlertType.MinVoltage, 199, 200, 190, 180);

        Assert.Equal(opened.Id, higher.Id);
        Assert.Equal((2, 185d), (higher.MaxAlertLevel, higher.MaxAlertValue));
    }

    [Fact]
    public async Task Closing_An_Episode_Makes_The_Next_Reading_Open_Another()
    {
        var clientId = Guid.NewGuid();
        var closerId = Guid.NewGuid();
        var opened = await UpdateAsync(clientId, ElectricAlertType.Current, 25, 10, 20, 30);

        // The closing repository comes from another scope but shares the memory cache, so the
        // first repository sees the episode as closed.
        using var scope = CreateScope();
        var closed = await scope.ServiceProvider.GetRequiredService<IElectricAlertRecordRepository>().CloseAsync(opened.Id, true, closerId, "Wang", new DateTime(2026, 1, 2), "Fixed");
        Assert.Equal((true, closerId, "Wang", "Fixed"), (closed.IsClosed, closed.CloserId, closed.CloserName, closed.CloseContent));

        // 15 crosses 10 but not 20, so the new episode starts at level 1.
        var next = await UpdateAsync(clientId, ElectricAlertType.Current, 15, 10, 20, 30);
        Assert.NotEqual(opened.Id, next.Id);
        Assert.Equal((1, false), (next.MaxAlertLevel, next.IsClosed));
        Assert.Equal(2, (await _recordRepository.GetAllListAsync(DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1))).Count);

        // Closing an unknown id throws rather than creating a record.
        await Assert.ThrowsAsync<EntityNotFoundException>(() => _recordRepository.CloseAsync(Guid.NewGuid(), true, null, "Wang", null, null));
    }

    [Fact]
    public async Task Lists_And_Reports_The_Episodes_That_Began_In_A_Period()
    {
        var clientId = Guid.NewGuid();
        async Task InsertAsync(int day, ElectricAlertType alertType, int level)
        {
            var beginTime = new DateTime(2026, 1, day);
            // Records are inserted directly, without grading, so each episode's begin day and
            // level are set by hand.
            await _recordRepository.InsertAsync(new ElectricAlertRecord(Guid.NewGuid(), null, clientId, beginTime, beginTime, (int)alertType, level, 0, Guid.NewGuid(), "Default", 1, 2, 3, false, null, string.Empty, null, null, beginTime));
        }
        await InsertAsync(7, ElectricAlertType.Current, 3);
        await InsertAsync(1, ElectricAlertType.Temperature, 1);
        await InsertAsync(5, ElectricAlertType.Temperature, 2);
        await InsertAsync(6, ElectricAlertType.Current, 2);
        // The period starts on day 2, so the day-1 episode is excluded.
        var beginTime = new DateTime(2026, 1, 2);
        var endTime = new DateTime(2026, 1, 10);

        var list = await _recordRepository.GetAllListAsync(beginTime, endTime);
        var typeReport = await _recordRepository.GetAlertTypeReportListAsync(beginTime, endTime);
        var levelReport = await _recordRepository.GetAlertLevelReportListAsync(beginTime, endTime);

        Assert.Equal(new[] { 5, 6, 7 }, list.Select(x => x.BeginTime.Day));
        // The reports' group order is not fixed, so they are sorted first. Temperature counts only
        // the day-5 episode, and Current counts days 6 and 7.
        Assert.Equal(new[] { ((int)ElectricAlertType.Temperature, 1), ((int)ElectricAlertType.Current, 2) }, typeReport.OrderBy(x => x.AlertType).Select(x => (x.AlertType, x.Count)));
        // Level 2 counts days 5 and 6, and level 3 counts day 7.
        Assert.Equal(new[] { (2, 2), (3, 1) }, levelReport.OrderBy(x => x.AlertLevel).Select(x => (x.AlertLevel, x.Count)));
    }
}
