/*
 * Exercises the settings endpoints through the shared ApiFixture: values written with PUT or POST
 * must come back on GET, survive an app restart, and uploaded images must be served from the
 * returned path. Each test writes first and then reads, so later assertions depend on the earlier
 * writes.
 */
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Xunit;
using static gardenor.lims.Tests.ApiFixture;

namespace gardenor.lims.Tests;

/// <summary>
/// Tests in one xUnit collection share a single fixture instance and do not run in parallel with
/// each other.
/// </summary>
[Collection("api")]
public class SettingsTests(ApiFixture api)
{
    [Theory]
    [InlineData("/api/adminpanel/Settings/Common", "{\"labName\":\"Central Lab\",\"currencyCode\":\"JOD\"}")]
    [InlineData("/api/autovalidation/Settings", "{\"isEnabled\":true}")]
    [InlineData("/api/booking/settings", "{\"isEnabled\":true,\"slotDurationMinutes\":15}")]
    [InlineData("/api/pathology/Settings", "{\"reportFooter\":\"Signed\"}")]
    [InlineData("/api/patientportal/Settings", "{\"isRegistrationEnabled\":true}")]
    [InlineData("/api/registration/Settings", "{\"isMobileNumberRequired\":true}")]
    public async Task Settings_read_back_what_was_put(string route, string json)
    {
        await api.PutAsync(route, JsonNode.Parse(json));
        // Exact string equality means the GET must return the same properties, in the same order
        // and camelCase, as were sent.
        Assert.Equal(json, (await api.GetAsync(route)).ToJsonString());
    }

    [Fact]
    public async Task Settings_outlive_a_restart()
    {
        await api.PutAsync("/api/requests/Settings", new { allowUrgentRequests = true });
        // Disposing and starting again makes the read below come from stored settings rather than
        // from the old app instance.
        api.App.Dispose();
        api.Start();
        Assert.True((bool)(await api.GetAsync("/api/requests/Settings"))["allowUrgentRequests"]);
    }

    [Fact]
    public async Task Login_image_is_replaced_kept_and_reset()
    {
        const string update = "settings/UpdateAdminPanelSettings?rolesCommaSeparated=admin&mobileNumberRegex=07&resetImage=";
        // Form comes from the static ApiFixture import; with resetImage=false, an attached image
        // replaces the current one.
        await api.PostAsync(update + "false", Form("image", new byte[] { 7, 7 }));
        var path = await api.Client().GetStringAsync("api/adminpanel/settings/GetLoginImagePath");
        Assert.Equal(new byte[] { 7, 7 }, await api.Client().GetByteArrayAsync(path));

        // Posting without an image and resetImage=false must keep the previous path, while the
        // roles query value is still saved.
        await api.PostAsync(update + "false");
        Assert.Equal(path, (string)(await api.GetAsync("settings/GetAdminPanelSettings"))["loginImagePath"]);
        Assert.Equal("admin", await api.Client().GetStringAsync("api/adminpanel/settings/GetAllowedRolesToEditUserSignature"));
        await api.PostAsync(update + "true");
        Assert.Null((await api.GetAsync("settings/GetAdminPanelSettings"))["loginImagePath"]);
    }

    [Fact]
    public async Task Banner_ad_image_is_stored_and_served()
    {
        await api.PostAsync("/api/patientportal/Settings/AddBannerAd", Form("image", new byte[] { 5 }));
        var path = (string)(await api.GetAsync("/api/patientportal/Settings/GetBannerAd"))["imagePath"];
        Assert.Equal(new byte[] { 5 }, await api.Client().GetByteArrayAsync(path));
    }

    [Fact]
    public async Task User_settings_call_answers_the_stored_settings()
    {
        await api.PutAsync("/api/pathology/Settings", new { reportFooter = "Kept" });
        // Here entries are named by DTO type, and the value JSON uses PascalCase names, unlike the
        // camelCase API responses.
        Assert.Contains((await api.GetAsync("user/GetAllSettingsAsync")).AsArray(), s => (string)s["name"] == "PathologySettingDto" && (string)s["value"] == "{\"ReportFooter\":\"Kept\"}");
    }
}
