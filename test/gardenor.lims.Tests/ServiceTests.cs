using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;
using static gardenor.lims.Tests.ApiFixture;

namespace gardenor.lims.Tests;

[Collection("api")]
public class ServiceTests(ApiFixture api)
{
    [Fact]
    public async Task Profile_service_holds_its_children()
    {
        var count = Id(await api.PostAsync("Service", new { code = "S-CBC", name = "Count" }));
        var thyroid = Id(await api.PostAsync("Service", new { code = "S-TSH", name = "Thyroid" }));
        var profile = Id(await api.PostAsync("Service", new { code = "S-PRF", name = "Panel", isProfile = true, childServiceIds = new[] { count, thyroid } }));
        Assert.Contains("S-PRF", await api.Glab.CreateClient().GetStringAsync("api/services/S-PRF"));
        // The duplicate code is refused with success false inside a 2xx answer.
        Assert.False((bool)(await api.PostAsync("Service", new { code = "S-CBC", name = "Again" }))["success"]);

        Assert.Equal($"[\"{profile}\"]", (await api.DataAsync("Service/GetParentServiceIds?childServiceIds=" + count)).ToJsonString());
        // Count is still a child of the profile, so it may not become a profile; once the update
        // below drops it, it may.
        Assert.False((bool)(await api.DataAsync("Service/CheckIfServiceCanBeProfile?serviceId=" + count)));
        await api.PutAsync("Service/" + profile, new { code = "S-PRF", name = "Panel", isProfile = true, childServiceIds = new[] { thyroid } });
        Assert.True((bool)(await api.DataAsync("Service/CheckIfServiceCanBeProfile?serviceId=" + count)));
        // Results read "code - name"; S-PRF is a profile and is left out, and dropping the first
        // result, expected to be S-CBC, leaves only S-TSH.
        Assert.Equal(new[] { "S-TSH - Thyroid" }, Texts((await api.DataAsync("Service/GetNotProfileServicesForAutoComplete?term=S-"))["results"])[1..]);

        Assert.True((bool)(await api.DeleteAsync("Service/" + profile))["success"]);
        // Deleting the profile also removes its links, so Thyroid has no parents left.
        Assert.Equal("[]", (await api.DataAsync("Service/GetParentServiceIds?childServiceIds=" + thyroid)).ToJsonString());
    }

    [Fact]
    public async Task External_service_mapping_creates_a_service_that_glab_knows()
    {
        // The service exists only in Glab; mapping by code creates it in the app with Glab's name,
        // and an unknown code gives data false.
        await api.Glab.CreateClient().PostAsJsonAsync("api/services", new { code = "X-GLU", name = "Glucose" });
        Assert.True((bool)(await api.PostAsync("Service/TryEnsureExternalServiceMappingByCode?code=X-GLU"))["data"]);
        Assert.Equal("Glucose", (string)(await api.DataAsync("Service/GetByCode?code=X-GLU"))["name"]);
        Assert.False((bool)(await api.PostAsync("Service/TryEnsureExternalServiceMappingByCode?code=X-NONE"))["data"]);
    }

    [Fact]
    public async Task Announcement_image_is_stored_and_served()
    {
        // The file part is sent as "Image.png"; the answer is unwrapped and its imagePath is
        // fetched through the app to get the same bytes back.
        var created = await api.PostAsync("Announcement/CreateAnnouncementWithImage", Form("Image", new byte[] { 1, 2, 3 }, ("Title", "Holiday"), ("Content", "Closed")));
        Assert.Equal(new byte[] { 1, 2, 3 }, await api.Client().GetByteArrayAsync((string)created["imagePath"]));

        // The form's Id field picks the announcement, and the new path must serve the new single
        // byte.
        var updated = await api.PostAsync("Announcement/UpdateAnnouncementWithImage", Form("Image", new byte[] { 9 }, ("Id", (string)created["id"]), ("Title", "Holiday"), ("Content", "Open")));
        Assert.Equal(new byte[] { 9 }, await api.Client().GetByteArrayAsync((string)updated["imagePath"]));
    }

    [Fact]
    public async Task Plain_announcement_is_updated_listed_and_deleted()
    {
        // Form with no file sends only text fields, still as multipart.
        var id = (string)(await api.PostAsync("Announcement/Create", Form(null, null, ("Title", "Notice"), ("Content", "Text"))))["id"];
        await api.PutAsync("Announcement/Update/" + id, Form(null, null, ("Title", "Notice 2"), ("Content", "Text 2")));
        Assert.Equal("Notice 2", (string)(await api.GetAsync("Announcement/GetUpdateAnnouncementDto/" + id))["title"]);
        Assert.Equal(1, (int)(await api.GetAsync("Announcement/GetList?Filter=Notice"))["totalCount"]);
        Assert.Equal(new[] { "Notice 2" }, Texts((await api.GetAsync("Announcement/GetAnnouncementListForAutoComplete?term=Notice"))["results"]));

        await api.DeleteAsync("Announcement?id=" + id);
        // A raw client is used because a read after the delete is expected to answer a failure
        // status, which SendAsync would treat as a test failure.
        Assert.False((await api.Client().GetAsync("api/adminpanel/Announcement?id=" + id)).IsSuccessStatusCode);
    }
}
