using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http.Json;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Country;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Xunit;

namespace gardenor.lims.Tests;

[Collection("api")]
public class LookupTests
{
    private readonly ApiFixture _api;

    public LookupTests(ApiFixture api)
    {
        _api = api;
    }

    [Fact]
    public async Task Country_is_created_listed_updated_and_deleted()
    {
        var client = _api.Client();
        var jordan = await _api.ReadAsync<ResultDto<CountryDto>>(client.PostAsJsonAsync("api/adminpanel/Country", new { name = "Jordan", code = "JO" }));
        await client.PostAsJsonAsync("api/adminpanel/Country", new { name = "Egypt", code = "EG" });

        var list = await _api.ReadAsync<ResultDto<PagedResultDto<CountryDto>>>(client.GetAsync("api/adminpanel/Country/GetList?Filter=o"));
        Assert.Equal(new[] { "Jordan" }, new[] { list.Data.Items[0].Name });
        var updated = await _api.ReadAsync<ResultDto<CountryDto>>(client.PutAsJsonAsync("api/adminpanel/Country/" + jordan.Data.Id, new { name = "Jordania", code = "JO" }));
        Assert.Equal("Jordania", updated.Data.Name);
        var select = await _api.ReadAsync<ResultDto<List<SelectTwoDto<Guid>>>>(client.GetAsync("api/adminpanel/Country/GetCountriesSelectTwoList"));
        Assert.Contains(select.Data, s => s.Text == "Egypt");

        (await client.DeleteAsync("api/adminpanel/Country/" + jordan.Data.Id)).EnsureSuccessStatusCode();
        Assert.False((await _api.ReadAsync<ResultDto<CountryDto>>(client.GetAsync("api/adminpanel/Country/" + jordan.Data.Id))).Success);
    }

    [Fact]
    public async Task Anonymous_callers_get_401_and_callers_without_the_permission_403()
    {
        Assert.Equal(HttpStatusCode.Unauthorized, (await _api.Client(null).GetAsync("api/adminpanel/Country/GetList")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await _api.Client("clerk").GetAsync("api/adminpanel/Country/GetList")).StatusCode);
        var put = await _api.Client("clerk").PutAsJsonAsync("api/adminpanel/Country/" + Guid.NewGuid(), new { name = "X" });
        Assert.Equal(HttpStatusCode.Forbidden, put.StatusCode);
    }
}
