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
public class BranchTests(ApiFixture api)
{
    [Fact]
    public async Task Branch_is_created_in_glab_too_with_its_users_and_deactivated()
    {
        var id = Id(await api.PostAsync("Branch", new { name = "North", code = "N1", isDefault = true, users = new[] { new { userId = Guid.NewGuid(), userName = "sami" } } }));
        Assert.Contains("N1", await api.Glab.CreateClient().GetStringAsync("api/branches"));
        Assert.True((bool)(await api.DataAsync("Branch/IsDefaultBranchAsync?branchId=" + id)));
        Assert.Equal("sami", (string)(await api.PutAsync("Branch/GetBranchUsers?branchId=" + id))["data"][0]["userName"]);

        // The update body has no users, and the next read shows the branch's user list is then
        // empty.
        await api.PutAsync("Branch/" + id, new { name = "North 2", code = "N1" });
        Assert.Empty((await api.PutAsync("Branch/GetBranchUsers?branchId=" + id))["data"].AsArray());
        // Activation changes go by PUT with only a query id and no body.
        await api.PutAsync("Branch/DeactivateBranch?id=" + id);
        Assert.False((bool)(await api.DataAsync("Branch/" + id))["isActive"]);
        await api.PutAsync("Branch/ActivateBranch?id=" + id);
        Assert.True((bool)(await api.DataAsync("Branch/" + id))["isActive"]);
    }

    [Fact]
    public async Task Branch_saved_by_a_migrator_reaches_glab_through_the_sync()
    {
        // A migrator save skips the Glab push, as the next assertion shows.
        await api.PostAsync("Branch?isMigrator=true", new { name = "Legacy", code = "L9" });
        var glab = api.Glab.CreateClient();
        Assert.DoesNotContain("L9", await glab.GetStringAsync("api/branches"));

        // Branches from other tests were pushed when created, so L9 is expected to be the only one
        // Glab lacks; a second run finds none left and reports 0.
        Assert.Equal(1, (int)(await api.DataAsync("Branch/SyncMissingBranchesToGlab"))["createdCount"]);
        Assert.Contains("L9", await glab.GetStringAsync("api/branches"));
        Assert.Equal(0, (int)(await api.DataAsync("Branch/SyncMissingBranchesToGlab"))["createdCount"]);
    }

    /// <summary>
    /// Routes are built from the child name, so "HISLocation" gives Branch/CreateBranchHISLocation
    /// and Branch/GetBranchHISLocation, with the key named in the second argument.
    /// </summary>
    [Theory]
    [InlineData("HISLocation", "HISLocationId", "GetBranchHISLocationsList")]
    [InlineData("TestingUnit", "testingUnitId", "GetBranchTestingUnitList")]
    public async Task Branch_children_are_linked_once_updated_and_removed(string child, string key, string listRoute)
    {
        var branch = Id(await api.PostAsync("Branch", new { name = "East " + child, code = "E-" + child }));
        // The same body is sent twice, so the second create repeats the branch and key pair.
        var body = new JsonObject { ["branchId"] = branch, [key] = 7, ["name"] = "First" };
        await api.PutAsync("Branch/CreateBranch" + child, body);
        // A repeated link is refused with success false inside a 2xx answer, which PutAsync lets
        // through.
        Assert.False((bool)(await api.PutAsync("Branch/CreateBranch" + child, body))["success"]);

        var id = (long)(await api.DataAsync($"Branch/GetBranch{child}?branchId={branch}&{key}=7"))["id"];
        // The update moves the key from 7 to 8, so the removal below must name 8.
        await api.PutAsync($"Branch/UpdateBranch{child}?id={id}", new JsonObject { ["branchId"] = branch, [key] = 8, ["name"] = "Second" });
        Assert.Equal("Second", (string)(await api.DataAsync($"Branch/{listRoute}?BranchId={branch}"))["items"][0]["name"]);
        await api.PutAsync($"Branch/RemoveBranch{child}?branchId={branch}&{key}=8");
        // The branch was made just for this case, so after the removal no link is left and
        // totalCount is 0.
        Assert.Equal(0, (int)(await api.DataAsync($"Branch/{listRoute}?BranchId={branch}"))["totalCount"]);
    }

    [Fact]
    public async Task Branch_coverage_plans_are_linked_and_listed_by_provider()
    {
        var branch = Id(await api.PostAsync("Branch", new { name = "West", code = "W1" }));
        // Kept as a string so it can be compared directly with the providerId the API returns.
        var provider = Guid.NewGuid().ToString();
        var plan = Id(await api.PostAsync("CoveragePlan", new { name = "Silver", providerId = provider, providerName = "Medi" }));
        await api.PutAsync("Branch/UpdateBranchCoveragePlans", new { branchId = branch, coveragePlanIds = new[] { plan } });

        // Filter=Silver narrows the selection list to this plan, whose isSelected shows the link
        // made above.
        Assert.True((bool)(await api.DataAsync($"Branch/GetBranchCoveragePlanSelectionList?BranchId={branch}&Filter=Silver"))["items"][0]["isSelected"]);
        Assert.Equal(provider, (string)(await api.DataAsync("Branch/GetBranchCoveragePlans?branchId=" + branch))[0]["providerId"]);
        Assert.Equal(new[] { "Silver" }, Texts(await api.DataAsync($"Branch/GetBranchCoveragePlansSelectTwoListByProviderId?branchId={branch}&providerId={provider}")));
        Assert.Equal(new[] { "Medi" }, Texts(await api.DataAsync("Branch/GetBranchInsuranceProvidersSelectTwoList?branchId=" + branch)));
        Assert.Equal("West", (string)(await api.DataAsync("CoveragePlan/GetCoveragePlanBranches?coveragePlanId=" + plan))[0]["branchName"]);
    }

    [Fact]
    public async Task Coverage_plan_is_updated_toggled_logged_and_deleted()
    {
        var provider = Guid.NewGuid();
        // The plan starts with a CBC item; the update sends only LFT, and the read below expects
        // LFT first.
        var id = Id(await api.PostAsync("CoveragePlan", new { name = "Bronze", providerId = provider, items = new[] { new { serviceCode = "CBC", price = 5m } } }));
        await api.PutAsync("CoveragePlan/" + id, new { name = "Copper", providerId = provider, items = new[] { new { serviceCode = "LFT", price = 7m } } });
        Assert.Equal("LFT", (string)(await api.DataAsync("CoveragePlan/GetForUpdate?id=" + id))["items"][0]["serviceCode"]);
        await api.PutAsync($"CoveragePlan/ToggleCoveragePlanActivation?id={id}&isActive=false");

        // Deactivation leaves no plan for this fresh provider in the linked-requirements list.
        Assert.Equal(0, (int)(await api.DataAsync("CoveragePlan/GetCoveragePlansListForLinkedRequirements?ProviderId=" + provider))["totalCount"]);
        var logs = (await api.DataAsync("CoveragePlan/GetCoveragePlanLogList?CoveragePlanId=" + id))["items"].AsArray();
        // Log entries come newest first: the deactivation, then the update, then the creation.
        Assert.Equal(new[] { "Deactivated", "Updated", "Created" }, logs.Select(l => (string)l["action"]));
        Assert.True((bool)(await api.DeleteAsync("CoveragePlan/DeleteManyAsync?ids=" + id))["success"]);
        // The plan was renamed Copper, and once deleted a lookup by that name answers success
        // false.
        Assert.False((bool)(await api.GetAsync("CoveragePlan/GetCoveragePlanByName?name=Copper"))["success"]);
    }

    [Fact]
    public async Task Exported_coverage_plan_uploads_back_with_a_changed_price()
    {
        var id = Id(await api.PostAsync("CoveragePlan", new { name = "Platinum", providerId = Guid.NewGuid(), items = new[] { new { serviceCode = "CBC", price = 10m }, new { serviceCode = "TSH", price = 20m } } }));
        // A raw client is used because the answer is a file, not JSON; its name comes from the
        // plan, "Platinum" giving "Platinum.xlsx".
        var export = await api.Client().GetAsync("api/adminpanel/CoveragePlan/ExportCoveragePlan?id=" + id);
        Assert.Equal("Platinum.xlsx", export.Content.Headers.ContentDisposition.FileNameStar);
        // MiniExcel maps the header row to CoveragePlanSheetRow properties.
        var rows = new MemoryStream(await export.Content.ReadAsByteArrayAsync()).Query<CoveragePlanSheetRow>().ToList();
        Assert.Equal(new[] { "CBC", "TSH" }, rows.Select(r => r.ServiceCode));

        // The CBC price goes from 10 to 12.5, and the upload must write 12.5 back to that item.
        rows[0].Price = 12.5m;
        Assert.True((bool)(await api.PostAsync("CoveragePlan/Upload", Sheet(rows)))["success"]);
        Assert.Equal(12.5m, (decimal)(await api.DataAsync("CoveragePlan/GetForUpdate?id=" + id))["items"][0]["price"]);
        // Rows name their plan by PlanName, so once a second plan is called Platinum the same
        // sheet is refused.
        await api.PostAsync("CoveragePlan", new { name = "Platinum" });
        Assert.False((bool)(await api.PostAsync("CoveragePlan/Upload", Sheet(rows)))["success"]);
    }

    [Fact]
    public async Task A_bad_upload_row_fails_the_whole_upload()
    {
        var id = Id(await api.PostAsync("CoveragePlan", new { name = "Iron", providerId = Guid.NewGuid(), items = new[] { new { serviceCode = "CBC", price = 1m } } }));
        var result = await api.PostAsync("CoveragePlan/Upload", Sheet(new[]
        {
            new CoveragePlanSheetRow { PlanName = "Iron", ServiceCode = "CBC", Price = 3 },
            new CoveragePlanSheetRow { PlanName = "Iron", ServiceCode = "TSH", Price = -1 }
        }));

        // Row numbers count the header as row 1, so the second data row, with price -1, is
        // reported as Row 3.
        Assert.Equal("Row 3: Price must be a number of zero or more", (string)result["message"]);
        // An anonymous row with only a Price column that is not a number fails at Row 2, the first
        // data row.
        Assert.Equal("Row 2: Price must be a number of zero or more", (string)(await api.PostAsync("CoveragePlan/Upload", Sheet(new[] { new { Price = "x" } })))["message"]);
        // The first row's valid price 3 was not saved either: the bad row rejected the whole
        // upload and the price stays 1.
        Assert.Equal(1m, (decimal)(await api.DataAsync("CoveragePlan/GetForUpdate?id=" + id))["items"][0]["price"]);
    }

    /// <summary>
    /// Takes object so both typed rows and anonymous rows can be written; MiniExcel saves them to
    /// memory and they go up as the "excelSheet" form field.
    /// </summary>
    private static MultipartFormDataContent Sheet(object rows)
    {
        var stream = new MemoryStream();
        stream.SaveAs(rows);
        // ToArray copies the whole stream regardless of position, so no rewind is needed after
        // SaveAs.
        return new MultipartFormDataContent { { new ByteArrayContent(stream.ToArray()), "excelSheet", "plan.xlsx" } };
    }
}
