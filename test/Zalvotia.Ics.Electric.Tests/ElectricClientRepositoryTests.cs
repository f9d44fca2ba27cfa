/*
 * Tests the cabinet repository: lookup by device and face device number, a cache that remembers
 * misses until its entry is removed, listing bound face ids, and a generic repository for staff.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Xunit;
using Zalvotia.Ics.Electric.Clients;
using Zalvotia.Ics.Electric.Electrics;

namespace Zalvotia.Ics.Electric;

public class ElectricClientRepositoryTests : ElectricTestBase
{
    private readonly IElectricClientRepository _clientRepository;

    public ElectricClientRepositoryTests()
    {
        _clientRepository = GetRequiredService<IElectricClientRepository>();
    }

    private Task<ElectricClient> InsertClientAsync(Guid id, string deviceNo, string? faceDeviceNo = null, Guid? faceId = null)
    {
        // Only the id, device number, face device number and face id vary; the name is built from
        // the device number.
        return _clientRepository.InsertAsync(new ElectricClient(id, null, $"Cabinet {deviceNo}", deviceNo, faceDeviceNo, faceId, null, 0, null, null, null));
    }

    [Fact]
    public async Task Finds_Cabinets_By_Device_And_Face_Device_Number()
    {
        var client = await InsertClientAsync(Guid.NewGuid(), "D1", "F1");
        await InsertClientAsync(Guid.NewGuid(), "D2", "F2");

        Assert.Equal(client.Id, (await _clientRepository.GetByDeviceNoAsync("D1")).Id);
        Assert.Equal(client.Id, (await _clientRepository.GetByFaceDeviceNoAsync("F1")).Id);
        Assert.Null(await _clientRepository.GetByDeviceNoAsync("D9"));
        Assert.Equal(client.Id, (await _clientRepository.GetCacheAsync(client.Id)).Id);
    }

    [Fact]
    public async Task Caches_Not_Found_Until_The_Entry_Is_Removed()
    {
        var id = Guid.NewGuid();
        // A miss comes back as a client with an empty id rather than null, and that result is
        // cached under the device number and under the id.
        Assert.Equal(Guid.Empty, (await _clientRepository.GetCacheAsync("D1")).Id);
        Assert.Equal(Guid.Empty, (await _clientRepository.GetCacheAsync(id)).Id);
        await InsertClientAsync(id, "D1");
        // The insert does not clear the cached misses, so both lookups still return the empty id.
        Assert.Equal(Guid.Empty, (await _clientRepository.GetCacheAsync("D1")).Id);
        Assert.Equal(Guid.Empty, (await _clientRepository.GetCacheAsync(id)).Id);

        await _clientRepository.RemoveCacheAsync("D1");
        await _clientRepository.RemoveCacheAsync(id);

        // Once both entries are removed, each lookup goes to the database and finds the new
        // client.
        Assert.Equal(id, (await _clientRepository.GetCacheAsync("D1")).Id);
        Assert.Equal(id, (await _clientRepository.GetCacheAsync(id)).Id);
    }

    [Fact]
    public async Task Lists_The_Face_Ids_Bound_To_Cabinets()
    {
        var faceId = Guid.NewGuid();
        await InsertClientAsync(Guid.NewGuid(), "D1", faceId: faceId);
        await InsertClientAsync(Guid.NewGuid(), "D2");

        // The second cabinet has no face id, and the exact match shows that null face ids are left
        // out of the list.
        Assert.Equal(new Guid?[] { faceId }, await _clientRepository.GetAllFaceIdAsync());
    }

    [Fact]
    public async Task Stores_And_Reads_Staff_Through_The_Generic_Repository()
    {
        var staffRepository = GetRequiredService<IRepository<ElectricStaff, Guid>>();

        var staff = await staffRepository.InsertAsync(new ElectricStaff { Name = "Li" });

        // No id is passed to the staff entity, so a non-empty id shows that one was assigned on
        // insert.
        Assert.NotEqual(Guid.Empty, staff.Id);
        Assert.Equal("Li", (await staffRepository.GetAsync(staff.Id)).Name);
    }
}
