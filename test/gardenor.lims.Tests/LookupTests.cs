using System;
using System.Net;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;
using static gardenor.lims.Tests.ApiFixture;

namespace gardenor.lims.Tests;

[Collection("api")]
public class LookupTests(ApiFixture api)
{
    [Fact]
    public async Task Country_is_created_listed_updated_and_deleted()
    {
        // A second country gives the filter something to leave out; the lower-case "jor" must
        // still match "Jordan".
        var id = Id(await api.PostAsync("Country", new { name = "Jordan", code = "JO" }));
        await api.PostAsync("Country", new { name = "Egypt", code = "EG" });

        Assert.Equal("Jordan", (string)(await api.DataAsync("Country/GetList?Filter=jor"))["items"][0]["name"]);
        // The update answers with the changed entity under data.
        Assert.Equal("Jordania", (string)(await api.PutAsync("Country/" + id, new { name = "Jordania", code = "JO" }))["data"]["name"]);
        Assert.Contains("Egypt", Texts(await api.DataAsync("Country/GetCountriesSelectTwoList")));
        await api.DeleteAsync("Country/" + id);
        // After the delete, a read by id answers success false inside a 2xx answer.
        Assert.False((bool)(await api.GetAsync("Country/" + id))["success"]);
    }

    [Fact]
    public async Task Anonymous_callers_get_401_and_callers_without_the_permission_403()
    {
        // With no Authorization header the caller stays anonymous and gets 401; "clerk" must be a
        // configured user granted the listing permission but not the update one.
        Assert.Equal(HttpStatusCode.Unauthorized, (await api.Client(null).GetAsync("api/adminpanel/Country/GetList")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await api.Client("clerk").GetAsync("api/adminpanel/Country/GetList")).StatusCode);
        // The id is random, yet the answer is 403, not a missing record.
        var put = await api.Client("clerk").PutAsJsonAsync("api/adminpanel/Country/" + Guid.NewGuid(), new { name = "X" });
        Assert.Equal(HttpStatusCode.Forbidden, put.StatusCode);
    }

    [Fact]
    public async Task An_empty_name_or_an_unknown_id_fails()
    {
        // A name of only whitespace is refused with a message, still inside a 2xx answer.
        var created = await api.PostAsync("Tag", new { name = " " });
        Assert.Equal("Name is required", (string)created["message"]);
        Assert.False((bool)(await api.PutAsync("Tag/" + Guid.NewGuid(), new { name = "Urgent" }))["success"]);
        // A raw client is needed because a missing tag on delete answers 403, which SendAsync
        // would treat as a test failure.
        var deleted = await api.Client().DeleteAsync("api/adminpanel/Tag/" + Guid.NewGuid());
        Assert.Equal(HttpStatusCode.Forbidden, deleted.StatusCode);
        Assert.Equal("{\"error\":{\"message\":\"Tag was not found\"}}", await deleted.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task States_cities_and_regions_are_selected_by_their_parent()
    {
        var country = Id(await api.PostAsync("Country", new { name = "Syria", code = "SY" }));
        // A second country and its state let the state list show it keeps only the asked country's
        // children.
        var other = Id(await api.PostAsync("Country", new { name = "Iraq", code = "IQ" }));
        var state = Id(await api.PostAsync("State", new { name = "Aleppo", countryId = country }));
        await api.PostAsync("State", new { name = "Basra", countryId = other });
        var city = Id(await api.PostAsync("City", new { name = "Aleppo City", stateId = state }));
        await api.PostAsync("Region", new { name = "Old Town", cityId = city });

        Assert.Equal(new[] { "Aleppo" }, Texts(await api.DataAsync("State/GetStatesSelectTwoListByCountryId?countryId=" + country)));
        Assert.Equal(new[] { "Aleppo City" }, Texts(await api.DataAsync("City/GetCitiesSelectTwoListByStateId?stateId=" + state)));
        Assert.Equal(new[] { "Old Town" }, Texts(await api.DataAsync("Region/GetRegionsSelectTwoListByCityId?cityId=" + city)));
        // A region looked up by name carries its city's id.
        Assert.Equal(city, (string)(await api.DataAsync("Region/GetRegionByName?name=Old Town"))["cityId"]);
        Assert.False((bool)(await api.GetAsync("Region/GetRegionByName?name=Nowhere"))["success"]);
    }

    /// <summary>
    /// Each case supplies the create route and its select-list route; names include the route, so
    /// every case creates a distinct row.
    /// </summary>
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
        var id = Id(await api.PostAsync(createRoute, new { name }));
        // The create route may carry an action, so "ReferringFacility/Create" is cut to
        // "ReferringFacility" before "/" and the id are added.
        Assert.Equal(name, (string)(await api.DataAsync(createRoute.Split('/')[0] + "/" + id))["name"]);
        Assert.Contains(name, Texts(await api.DataAsync(selectRoute)));
    }

    [Fact]
    public async Task Title_is_found_by_code()
    {
        await api.PostAsync("Title", new { name = "Doctor", code = "DR" });
        Assert.Equal("Doctor", (string)(await api.DataAsync("Title/ByCode/DR"))["name"]);
    }

    [Fact]
    public async Task Refund_reasons_are_returned_bare()
    {
        // Refund reason answers are not wrapped, so the id is read at the top level instead of
        // through Id, and the select list is read without DataAsync.
        var id = (string)(await api.PostAsync("RefundReason", new { name = "Duplicate" }))["id"];
        Assert.Equal("Wrong test", (string)(await api.PutAsync("RefundReason/" + id, new { name = "Wrong test" }))["name"]);
        Assert.Equal("Wrong test", (string)(await api.GetAsync("RefundReason/" + id))["name"]);
        Assert.Contains("Wrong test", Texts(await api.GetAsync("RefundReason/GetSelectTwoListAsync")));
    }

    [Fact]
    public async Task A_second_default_provider_category_clears_the_first()
    {
        var first = Id(await api.PostAsync("ProviderCategory", new { name = "Insurance", isDefault = true }));
        var second = Id(await api.PostAsync("ProviderCategory", new { name = "Cash", isDefault = true }));

        // Marking a second category as default must leave only that one as the default.
        Assert.Equal(second, Id(await api.GetAsync("ProviderCategory/GetDefaultProviderCategory")));
        Assert.False((bool)(await api.DataAsync("ProviderCategory/GetProviderCategoryForUpdate?id=" + first))["isDefault"]);
    }

    [Fact]
    public async Task Patient_location_is_read_for_update_and_organization_deletion_answers_a_result()
    {
        var location = Id(await api.PostAsync("PatientLocation", new { name = "Ward 7" }));
        Assert.Equal("Ward 7", (string)(await api.DataAsync("PatientLocation/GetPatientLocationForUpdate?id=" + location))["name"]);
        // Autocomplete results sit under data.results, each with a text field.
        Assert.Equal(new[] { "Ward 7" }, Texts((await api.DataAsync("PatientLocation/GetPatientLocationNamesForAutoComplete?term=Ward"))["results"]));

        var organization = Id(await api.PostAsync("Organization", new { name = "Red Crescent" }));
        Assert.True((bool)(await api.DeleteAsync("Organization?id=" + organization))["data"]);
        // The first delete answers data true; deleting the same id again answers success false.
        Assert.False((bool)(await api.DeleteAsync("Organization?id=" + organization))["success"]);
    }

    [Fact]
    public async Task Phlebotomists_are_created_all_or_none()
    {
        var userId = Guid.NewGuid().ToString();
        // The empty name in the second row fails the whole batch, so Nour, listed first, must not
        // be saved either.
        var failed = await api.PostAsync("Phlebotomist/CreateMany", new[] { new { name = "Nour", userId }, new { name = "", userId } });
        Assert.False((bool)failed["success"]);
        // The user id list is searched as JSON text for the id.
        Assert.DoesNotContain(userId, (await api.DataAsync("Phlebotomist/GetPhlebotomistUserIdList")).ToJsonString());

        // A row with a null userId is accepted, and Nour's userId is now listed.
        await api.PostAsync("Phlebotomist/CreateMany", new[] { new { name = "Nour", userId }, new { name = "Hadi", userId = (string)null } });
        Assert.Contains(userId, (await api.DataAsync("Phlebotomist/GetPhlebotomistUserIdList")).ToJsonString());
    }

    [Fact]
    public async Task Additional_info_types_are_listed_by_entity_type()
    {
        var id = Id(await api.PostAsync("AdditionalInfoType", new { name = "Blood group", entityType = "Patient" }));
        await api.PostAsync("AdditionalInfoType", new { name = "Fax", entityType = "Branch" });
        await api.PutAsync("AdditionalInfoType/" + id, new { name = "Blood type", entityType = "Patient" });

        // Only this test creates additional info types, so the Patient list holds just the renamed
        // entry, and the Branch one stays out.
        Assert.Equal(new[] { "Blood type" }, Texts(await api.DataAsync("AdditionalInfoType/GetAdditionalInfoTypesSelectTwoList?entityType=Patient")));
        Assert.Equal("Blood type", (string)(await api.DataAsync("AdditionalInfoType/GetAdditionalInfoTypesListAsync?entityType=Patient"))[0]["name"]);
    }

    [Fact]
    public async Task Referring_facility_is_updated_with_its_region()
    {
        var id = Id(await api.PostAsync("ReferringFacility/Create", new { name = "Clinic" }));
        // A random id that names no created region is sent, and the update echoes it back under
        // data.
        var region = Guid.NewGuid().ToString();
        Assert.Equal(region, (string)(await api.PutAsync("ReferringFacility/Update?id=" + id, new { name = "Clinic 2", regionId = region }))["data"]["regionId"]);
    }
}
