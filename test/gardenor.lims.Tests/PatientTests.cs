using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using MiniExcelLibs;
using Xunit;
using static gardenor.lims.Tests.ApiFixture;

namespace gardenor.lims.Tests;

[Collection("api")]
public class PatientTests(ApiFixture api)
{
    [Fact]
    public async Task Patient_is_created_updated_deactivated_and_deleted()
    {
        var userId = Guid.NewGuid();
        var id = Id(await api.PostAsync("Patient/CreatePatient", new { code = "C100", name = "Lina", userId }));
        // The update body has no code, yet the patient is still found by C100 below.
        await api.PutAsync("Patient/UpdatePatient?id=" + id, new { name = "Lina K", mobileNumber = "0792" });
        Assert.Equal("Lina K", (string)(await api.DataAsync("Patient/GetUpdatePatient?id=" + id))["name"]);
        Assert.Equal(id, Id(await api.GetAsync("Patient/GetPatientByCode?code=C100")));
        Assert.Equal(id, Id(await api.GetAsync("Patient/GetByUserId?id=" + userId)));

        await api.PutAsync($"Patient/ToggleUserActivation?id={id}&isActive=false");
        // Filter=0792 matches the mobile number set above, and IsActive=false finds the
        // deactivated patient.
        Assert.Equal(1, (int)(await api.DataAsync("Patient?Filter=0792&IsActive=false"))["totalCount"]);
        // A list with one unknown id answers success false; the known id alone is then deleted.
        Assert.False((bool)(await api.DeleteAsync($"Patient/DeleteMany?ids={id}&ids={Guid.NewGuid()}"))["success"]);
        await api.DeleteAsync("Patient/DeleteMany?ids=" + id);
        Assert.False((bool)(await api.GetAsync("Patient/" + id))["success"]);
    }

    [Fact]
    public async Task Patient_autocompletes_match_names_user_names_and_codes()
    {
        await api.PostAsync("Patient/CreatePatient", new { code = "C200", name = "Maha Saleh", userId = Guid.NewGuid(), userName = "maha.s" });
        Assert.Equal(new[] { "Maha Saleh" }, Texts((await api.DataAsync("Patient/GetPatientNamesForAutoComplete?term=Maha"))["results"]));
        Assert.Equal(new[] { "maha.s" }, Texts((await api.DataAsync("Patient/GetPatientUserNamesForAutoComplete?term=maha"))["results"]));
        Assert.Equal(new[] { "C200 - Maha Saleh" }, Texts((await api.DataAsync("Patient/GetPatientForAutoComplete?Code=C200&Name=Maha"))["results"]));
    }

    [Fact]
    public async Task Glab_patients_are_mapped_in_bulk_and_counted()
    {
        var glab = api.Glab.CreateClient();
        await glab.PostAsJsonAsync("api/patients", new { code = "G1", name = "Rami" });
        await glab.PostAsJsonAsync("api/patients", new { code = "G2", name = "Dana" });

        var bulk = (await api.PostAsync("Patient/BulkEnsurePatientMappingsByCodes", new[] { "G1", "G2", "G404" }))["data"];
        // G404 is unknown to Glab, giving 2 succeeded and 1 failed.
        Assert.Equal(new[] { 2, 1 }, new[] { (int)bulk["succeededCount"], (int)bulk["failedCount"] });
        Assert.False((bool)(await api.PostAsync("Patient/EnsurePatientMappingByCode?code=G404"))["success"]);
        Assert.Equal("Rami", (string)(await api.DataAsync("Patient/GetPatientByGlabCode?code=G1"))["name"]);
        // G3 was never loaded into Glab, so only G2 comes back.
        Assert.Equal("[\"G2\"]", (await api.PostAsync("Patient/GetPatientsByGlabCodes", new[] { "G2", "G3" }))["data"].ToJsonString());
        Assert.Equal(2, (int)(await api.PostAsync("Patient/compare-patients-count"))["data"]["glabCount"]);
    }

    [Fact]
    public async Task Bulk_create_counts_a_duplicate_code_as_failed()
    {
        var bulk = (await api.PostAsync("Patient/BulkCreatePatients", new[] { new { code = "D1", name = "Ali" }, new { code = "D1", name = "Omar" } }))["data"];
        // Both rows share code D1: Ali is saved and Omar counts as failed.
        Assert.Equal(new[] { 1, 1 }, new[] { (int)bulk["succeededCount"], (int)bulk["failedCount"] });
    }

    [Fact]
    public async Task Patients_are_exported_as_a_sheet()
    {
        await api.PostAsync("Patient/CreatePatient", new { code = "X1", name = "Exported One" });
        var sheet = await api.Client().GetByteArrayAsync("api/adminpanel/Patient/ExportPatient?Filter=Exported");
        // The header row gives dictionary keys, and Single needs the Exported filter to match only
        // X1.
        var row = (IDictionary<string, object>)new MemoryStream(sheet).Query(useHeaderRow: true).Single();
        Assert.Equal("X1", row["Code"]);
    }
}
