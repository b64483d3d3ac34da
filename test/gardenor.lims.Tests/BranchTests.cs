using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.CoveragePlan;
using MiniExcelLibs;
using Xunit;
using static gardenor.lims.Tests.ApiFixture;

namespace gardenor.lims.Tests;

[Collection("api")]
public class BranchTests
{
    private readonly ApiFixture _api;

    public BranchTests(ApiFixture api)
    {
        _api = api;
    }

    [Fact]
    public async Task Branch_is_created_in_glab_too_with_its_users_and_deactivated()
    {
        var id = Id(await _api.PostAsync("Branch", new { name = "North", code = "N1", isDefault = true, users = new[] { new { userId = Guid.NewGuid(), userName = "sami" } } }));
        Assert.Contains("N1", await _api.Glab.CreateClient().GetStringAsync("api/branches"));
        Assert.True((bool)(await _api.GetAsync("Branch/IsDefaultBranchAsync?branchId=" + id))["data"]);
        Assert.Equal("sami", (string)(await _api.PutAsync("Branch/GetBranchUsers?branchId=" + id))["data"][0]["userName"]);

        await _api.PutAsync("Branch/" + id, new { name = "North 2", code = "N1" });
        Assert.Empty((await _api.PutAsync("Branch/GetBranchUsers?branchId=" + id))["data"].AsArray());
        await _api.PutAsync("Branch/DeactivateBranch?id=" + id);
        Assert.False((bool)(await _api.GetAsync("Branch/" + id))["data"]["isActive"]);
        await _api.PutAsync("Branch/ActivateBranch?id=" + id);
        Assert.True((bool)(await _api.GetAsync("Branch/" + id))["data"]["isActive"]);
        Assert.Equal(new[] { "North 2" }, Texts((await _api.GetAsync("Branch/GetBranchNamesForAutoComplete?term=North"))["data"]["results"]));
    }

    [Fact]
    public async Task Branch_saved_by_a_migrator_reaches_glab_through_the_sync()
    {
        await _api.PostAsync("Branch?isMigrator=true", new { name = "Legacy", code = "L9" });
        var glab = _api.Glab.CreateClient();
        Assert.DoesNotContain("L9", await glab.GetStringAsync("api/branches"));

        Assert.Equal(1, (int)(await _api.GetAsync("Branch/SyncMissingBranchesToGlab"))["data"]["createdCount"]);
        Assert.Contains("L9", await glab.GetStringAsync("api/branches"));
        Assert.Equal(0, (int)(await _api.GetAsync("Branch/SyncMissingBranchesToGlab"))["data"]["createdCount"]);
    }

    [Theory]
    [InlineData("HISLocation", "HISLocationId", "GetBranchHISLocationsList")]
    [InlineData("TestingUnit", "testingUnitId", "GetBranchTestingUnitList")]
    public async Task Branch_children_are_linked_once_updated_and_removed(string child, string key, string listRoute)
    {
        var branch = Id(await _api.PostAsync("Branch", new { name = "East " + child, code = "E-" + child }));
        var body = new JsonObject { ["branchId"] = branch, [key] = 7, ["name"] = "First" };
        await _api.PutAsync("Branch/CreateBranch" + child, body);
        Assert.False((bool)(await _api.PutAsync("Branch/CreateBranch" + child, body))["success"]);

        var id = (long)(await _api.GetAsync($"Branch/GetBranch{child}?branchId={branch}&{key}=7"))["data"]["id"];
        await _api.PutAsync($"Branch/UpdateBranch{child}?id={id}", new JsonObject { ["branchId"] = branch, [key] = 8, ["name"] = "Second" });
        Assert.Equal("Second", (string)(await _api.GetAsync($"Branch/{listRoute}?BranchId={branch}"))["data"]["items"][0]["name"]);
        await _api.PutAsync($"Branch/RemoveBranch{child}?branchId={branch}&{key}=8");
        Assert.Equal(0, (int)(await _api.GetAsync($"Branch/{listRoute}?BranchId={branch}"))["data"]["totalCount"]);
    }

    [Fact]
    public async Task Branch_coverage_plans_are_linked_and_listed_by_provider()
    {
        var branch = Id(await _api.PostAsync("Branch", new { name = "West", code = "W1" }));
        var provider = Guid.NewGuid().ToString();
        var plan = Id(await _api.PostAsync("CoveragePlan", new { name = "Silver", providerId = provider, providerName = "Medi" }));
        await _api.PutAsync("Branch/UpdateBranchCoveragePlans", new { branchId = branch, coveragePlanIds = new[] { plan } });

        Assert.True((bool)(await _api.GetAsync($"Branch/GetBranchCoveragePlanSelectionList?BranchId={branch}&Filter=Silver"))["data"]["items"][0]["isSelected"]);
        Assert.Equal(provider, (string)(await _api.GetAsync("Branch/GetBranchCoveragePlans?branchId=" + branch))["data"][0]["providerId"]);
        Assert.Equal(new[] { "Silver" }, Texts((await _api.GetAsync($"Branch/GetBranchCoveragePlansSelectTwoListByProviderId?branchId={branch}&providerId={provider}"))["data"]));
        Assert.Equal(new[] { "Medi" }, Texts((await _api.GetAsync("Branch/GetBranchInsuranceProvidersSelectTwoList?branchId=" + branch))["data"]));
        Assert.Equal("West", (string)(await _api.GetAsync("CoveragePlan/GetCoveragePlanBranches?coveragePlanId=" + plan))["data"][0]["branchName"]);
    }

    [Fact]
    public async Task Coverage_plan_is_updated_toggled_logged_and_deleted()
    {
        var provider = Guid.NewGuid();
        var id = Id(await _api.PostAsync("CoveragePlan", new { name = "Bronze", providerId = provider, items = new[] { new { serviceCode = "CBC", price = 5m } } }));
        await _api.PutAsync("CoveragePlan/" + id, new { name = "Copper", providerId = provider, items = new[] { new { serviceCode = "LFT", price = 7m } } });
        Assert.Equal("LFT", (string)(await _api.GetAsync("CoveragePlan/GetForUpdate?id=" + id))["data"]["items"][0]["serviceCode"]);
        await _api.PutAsync($"CoveragePlan/ToggleCoveragePlanActivation?id={id}&isActive=false");

        Assert.Equal(0, (int)(await _api.GetAsync("CoveragePlan/GetCoveragePlansListForLinkedRequirements?ProviderId=" + provider))["data"]["totalCount"]);
        Assert.Equal(new[] { "Copper" }, Texts((await _api.GetAsync("CoveragePlan/GetCoveragePlansSelectTwoListByProviderId?providerId=" + provider))["data"]));
        var logs = (await _api.GetAsync("CoveragePlan/GetCoveragePlanLogList?CoveragePlanId=" + id))["data"]["items"].AsArray();
        Assert.Equal(new[] { "Deactivated", "Updated", "Created" }, logs.Select(l => (string)l["action"]));
        Assert.True((bool)(await _api.DeleteAsync("CoveragePlan/DeleteManyAsync?ids=" + id))["success"]);
        Assert.False((bool)(await _api.GetAsync("CoveragePlan/GetCoveragePlanByName?name=Copper"))["success"]);
    }

    [Fact]
    public async Task Exported_coverage_plan_uploads_back_with_a_changed_price()
    {
        var id = Id(await _api.PostAsync("CoveragePlan", new { name = "Platinum", providerId = Guid.NewGuid(), items = new[] { new { serviceCode = "CBC", price = 10m }, new { serviceCode = "TSH", price = 20m } } }));
        var export = await _api.Client().GetAsync("api/adminpanel/CoveragePlan/ExportCoveragePlan?id=" + id);
        Assert.Equal("Platinum.xlsx", export.Content.Headers.ContentDisposition.FileNameStar);
        var rows = new MemoryStream(await export.Content.ReadAsByteArrayAsync()).Query<CoveragePlanSheetRow>().ToList();
        Assert.Equal(new[] { "CBC", "TSH" }, rows.Select(r => r.ServiceCode));

        rows[0].Price = 12.5m;
        Assert.True((bool)(await _api.PostAsync("CoveragePlan/Upload", Sheet(rows)))["success"]);
        Assert.Equal(12.5m, (decimal)(await _api.GetAsync("CoveragePlan/GetForUpdate?id=" + id))["data"]["items"][0]["price"]);
    }

    [Fact]
    public async Task A_bad_upload_row_fails_the_whole_upload()
    {
        var id = Id(await _api.PostAsync("CoveragePlan", new { name = "Iron", providerId = Guid.NewGuid(), items = new[] { new { serviceCode = "CBC", price = 1m } } }));
        var result = await _api.PostAsync("CoveragePlan/Upload", Sheet(new[]
        {
            new CoveragePlanSheetRow { PlanName = "Iron", ServiceCode = "CBC", Price = 3 },
            new CoveragePlanSheetRow { PlanName = "Iron", ServiceCode = "TSH", Price = -1 }
        }));

        Assert.Equal("Row 3: Price must be a number of zero or more", (string)result["message"]);
        Assert.Equal(1m, (decimal)(await _api.GetAsync("CoveragePlan/GetForUpdate?id=" + id))["data"]["items"][0]["price"]);
    }

    private static MultipartFormDataContent Sheet(object rows)
    {
        var stream = new MemoryStream();
        stream.SaveAs(rows);
        return new MultipartFormDataContent { { new ByteArrayContent(stream.ToArray()), "excelSheet", "plan.xlsx" } };
    }
}
