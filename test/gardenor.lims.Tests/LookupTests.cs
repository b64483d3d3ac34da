using System;
using System.Net;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;
using static gardenor.lims.Tests.ApiFixture;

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
        var id = Id(await _api.PostAsync("Country", new { name = "Jordan", code = "JO" }));
        await _api.PostAsync("Country", new { name = "Egypt", code = "EG" });

        Assert.Equal("Jordan", (string)(await _api.GetAsync("Country/GetList?Filter=Jor"))["data"]["items"][0]["name"]);
        Assert.Equal("Jordania", (string)(await _api.PutAsync("Country/" + id, new { name = "Jordania", code = "JO" }))["data"]["name"]);
        Assert.Contains("Egypt", Texts((await _api.GetAsync("Country/GetCountriesSelectTwoList"))["data"]));
        await _api.DeleteAsync("Country/" + id);
        Assert.False((bool)(await _api.GetAsync("Country/" + id))["success"]);
    }

    [Fact]
    public async Task Anonymous_callers_get_401_and_callers_without_the_permission_403()
    {
        Assert.Equal(HttpStatusCode.Unauthorized, (await _api.Client(null).GetAsync("api/adminpanel/Country/GetList")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await _api.Client("clerk").GetAsync("api/adminpanel/Country/GetList")).StatusCode);
        var put = await _api.Client("clerk").PutAsJsonAsync("api/adminpanel/Country/" + Guid.NewGuid(), new { name = "X" });
        Assert.Equal(HttpStatusCode.Forbidden, put.StatusCode);
    }

    [Fact]
    public async Task An_empty_name_or_an_unknown_id_fails()
    {
        var created = await _api.PostAsync("Tag", new { name = " " });
        Assert.Equal("Name is required", (string)created["message"]);
        Assert.False((bool)(await _api.PutAsync("Tag/" + Guid.NewGuid(), new { name = "Urgent" }))["success"]);
        Assert.False((await _api.Client().DeleteAsync("api/adminpanel/Tag/" + Guid.NewGuid())).IsSuccessStatusCode);
    }

    [Fact]
    public async Task States_cities_and_regions_are_selected_by_their_parent()
    {
        var country = Id(await _api.PostAsync("Country", new { name = "Syria", code = "SY" }));
        var other = Id(await _api.PostAsync("Country", new { name = "Iraq", code = "IQ" }));
        var state = Id(await _api.PostAsync("State", new { name = "Aleppo", countryId = country }));
        await _api.PostAsync("State", new { name = "Basra", countryId = other });
        var city = Id(await _api.PostAsync("City", new { name = "Aleppo City", stateId = state }));
        await _api.PostAsync("Region", new { name = "Old Town", cityId = city });

        Assert.Equal(new[] { "Aleppo" }, Texts((await _api.GetAsync("State/GetStatesSelectTwoListByCountryId?countryId=" + country))["data"]));
        Assert.Equal(new[] { "Aleppo City" }, Texts((await _api.GetAsync("City/GetCitiesSelectTwoListByStateId?stateId=" + state))["data"]));
        Assert.Equal(new[] { "Old Town" }, Texts((await _api.GetAsync("Region/GetRegionsSelectTwoListByCityId?cityId=" + city))["data"]));
        Assert.Equal(city, (string)(await _api.GetAsync("Region/GetRegionByName?name=Old Town"))["data"]["cityId"]);
        Assert.False((bool)(await _api.GetAsync("Region/GetRegionByName?name=Nowhere"))["success"]);
    }

    [Theory]
    [InlineData("Tag", "Tag/GetTagsSelectTwoList")]
    [InlineData("Specialty", "Specialty/GetSpecialtiesSelectTwoList")]
    [InlineData("Title", "Title/GetTitlesSelectTwoList")]
    [InlineData("PatientLocation", "PatientLocation/GetPatientLocationsSelectTwoList")]
    [InlineData("Organization", "Organization/GetOrganizationSelectTwoList")]
    [InlineData("ProviderCategory", "ProviderCategory/GetProviderCategorysSelectTwoList")]
    [InlineData("ReferringFacility/Create", "ReferringFacility/GetReferringFacilitySelectTwoList")]
    [InlineData("Phlebotomist", "Phlebotomist/GetPhlebotomistSelectTwoList")]
    [InlineData("AdditionalInfo", "AdditionalInfo/GetAdditionalInfoSelectTwoList")]
    public async Task A_created_lookup_is_read_back_and_offered_in_its_select_list(string createRoute, string selectRoute)
    {
        var name = "Lookup " + createRoute;
        var id = Id(await _api.PostAsync(createRoute, new { name }));
        Assert.Equal(name, (string)(await _api.GetAsync(createRoute.Split('/')[0] + "/" + id))["data"]["name"]);
        Assert.Contains(name, Texts((await _api.GetAsync(selectRoute))["data"]));
    }

    [Fact]
    public async Task Title_is_found_by_code()
    {
        await _api.PostAsync("Title", new { name = "Doctor", code = "DR" });
        Assert.Equal("Doctor", (string)(await _api.GetAsync("Title/ByCode/DR"))["data"]["name"]);
        Assert.False((bool)(await _api.GetAsync("Title/ByCode/XX"))["success"]);
    }

    [Fact]
    public async Task Refund_reasons_are_returned_bare()
    {
        var id = (string)(await _api.PostAsync("RefundReason", new { name = "Duplicate" }))["id"];
        Assert.Equal("Wrong test", (string)(await _api.PutAsync("RefundReason/" + id, new { name = "Wrong test" }))["name"]);
        Assert.Equal("Wrong test", (string)(await _api.GetAsync("RefundReason/" + id))["name"]);
        Assert.Contains("Wrong test", Texts(await _api.GetAsync("RefundReason/GetSelectTwoListAsync")));
    }

    [Fact]
    public async Task A_second_default_provider_category_clears_the_first()
    {
        var first = Id(await _api.PostAsync("ProviderCategory", new { name = "Insurance", isDefault = true }));
        var second = Id(await _api.PostAsync("ProviderCategory", new { name = "Cash", isDefault = true }));

        Assert.Equal(second, Id(await _api.GetAsync("ProviderCategory/GetDefaultProviderCategory")));
        Assert.False((bool)(await _api.GetAsync("ProviderCategory/GetProviderCategoryForUpdate?id=" + first))["data"]["isDefault"]);
        Assert.Equal(new[] { "Cash" }, Texts((await _api.GetAsync("ProviderCategory/GetProviderCategoryNamesForAutoComplete?term=Cas"))["data"]["results"]));
    }

    [Fact]
    public async Task Patient_locations_and_organizations_are_read_for_update_and_deleted()
    {
        var location = Id(await _api.PostAsync("PatientLocation", new { name = "Ward 7" }));
        Assert.Equal("Ward 7", (string)(await _api.GetAsync("PatientLocation/GetPatientLocationForUpdate?id=" + location))["data"]["name"]);
        Assert.Equal(new[] { "Ward 7" }, Texts((await _api.GetAsync("PatientLocation/GetPatientLocationNamesForAutoComplete?term=Ward"))["data"]["results"]));

        var organization = Id(await _api.PostAsync("Organization", new { name = "Red Crescent" }));
        Assert.Equal("Red Crescent", (string)(await _api.GetAsync("Organization/GetOrganizationForUpdate?id=" + organization))["data"]["name"]);
        Assert.True((bool)(await _api.DeleteAsync("Organization?id=" + organization))["data"]);
        Assert.False((bool)(await _api.DeleteAsync("Organization?id=" + organization))["success"]);
    }

    [Fact]
    public async Task Phlebotomists_are_created_all_or_none()
    {
        var userId = Guid.NewGuid().ToString();
        var failed = await _api.PostAsync("Phlebotomist/CreateMany", new[] { new { name = "Nour", userId }, new { name = "", userId } });
        Assert.False((bool)failed["success"]);
        Assert.DoesNotContain(userId, (await _api.GetAsync("Phlebotomist/GetPhlebotomistUserIdList"))["data"].ToJsonString());

        await _api.PostAsync("Phlebotomist/CreateMany", new[] { new { name = "Nour", userId }, new { name = "Hadi", userId = (string)null } });
        Assert.Contains(userId, (await _api.GetAsync("Phlebotomist/GetPhlebotomistUserIdList"))["data"].ToJsonString());
        Assert.Equal(new[] { "Hadi" }, Texts((await _api.GetAsync("Phlebotomist/GetPhlebotomistForAutoComplete?term=Had"))["data"]["results"]));
    }

    [Fact]
    public async Task Additional_info_types_are_listed_by_entity_type()
    {
        var id = Id(await _api.PostAsync("AdditionalInfoType", new { name = "Blood group", entityType = "Patient" }));
        await _api.PostAsync("AdditionalInfoType", new { name = "Fax", entityType = "Branch" });
        await _api.PutAsync("AdditionalInfoType/" + id, new { name = "Blood type", entityType = "Patient" });

        Assert.Equal(new[] { "Blood type" }, Texts((await _api.GetAsync("AdditionalInfoType/GetAdditionalInfoTypesSelectTwoList?entityType=Patient"))["data"]));
        Assert.Equal("Blood type", (string)(await _api.GetAsync("AdditionalInfoType/GetAdditionalInfoTypesListAsync?entityType=Patient"))["data"][0]["name"]);
    }

    [Fact]
    public async Task Referring_facility_is_updated_with_its_region_and_deleted()
    {
        var id = Id(await _api.PostAsync("ReferringFacility/Create", new { name = "Clinic" }));
        var region = Guid.NewGuid().ToString();
        Assert.Equal(region, (string)(await _api.PutAsync("ReferringFacility/Update?id=" + id, new { name = "Clinic 2", regionId = region }))["data"]["regionId"]);
        await _api.DeleteAsync("ReferringFacility/Delete?id=" + id);
        Assert.False((bool)(await _api.GetAsync("ReferringFacility/" + id))["success"]);
    }
}
