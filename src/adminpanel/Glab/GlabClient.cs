/*
 * Wraps an injected HttpClient for calls to the Glab service's JSON API, with relative paths
 * resolved against the client's base address. Reading branches or the patient count fails on any
 * non-success status. Single patient and service lookups turn a 404 into null, and posts throw on
 * any non-success response instead of returning a status.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel.Glab;

public class GlabBranch
{
    public string Code { get; set; }
    public string Name { get; set; }
}

public class GlabPatient
{
    public string Code { get; set; }
    public string Name { get; set; }
    public DateTime? BirthDate { get; set; }
    public string MobileNumber { get; set; }
}

public class GlabService
{
    public string Code { get; set; }
    public string Name { get; set; }
}

public class GlabClient
{
    private readonly HttpClient _httpClient;

    public GlabClient(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public Task<List<GlabBranch>> GetBranchesAsync(CancellationToken cancellationToken) =>
        _httpClient.GetFromJsonAsync<List<GlabBranch>>("api/branches", cancellationToken);

    public Task CreateBranchAsync(GlabBranch branch, CancellationToken cancellationToken) =>
        PostAsync("api/branches", branch, cancellationToken);

    /// <summary>
    /// The code is percent-escaped so characters such as / or spaces stay inside one path segment,
    /// e.g. A/1 becomes api/patients/A%2F1.
    /// </summary>
    public Task<GlabPatient> GetPatientAsync(string code) => GetOrNullAsync<GlabPatient>("api/patients/" + Uri.EscapeDataString(code));

    public Task<int> GetPatientsCountAsync(CancellationToken cancellationToken) =>
        _httpClient.GetFromJsonAsync<int>("api/patients/count", cancellationToken);

    public Task<GlabService> GetServiceAsync(string code) => GetOrNullAsync<GlabService>("api/services/" + Uri.EscapeDataString(code));

    public Task CreateServiceAsync(GlabService service) => PostAsync("api/services", service, default);

    /// <summary>
    /// Returns default(T), null for these reference types, only on 404. Any other failure status
    /// throws from EnsureSuccessStatusCode, and the response is disposed either way.
    /// </summary>
    private async Task<T> GetOrNullAsync<T>(string uri)
    {
        using var response = await _httpClient.GetAsync(uri);
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            return default;
        }

        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<T>();
    }

    private async Task PostAsync<T>(string uri, T value, CancellationToken cancellationToken)
    {
        using var response = await _httpClient.PostAsJsonAsync(uri, value, cancellationToken);
        response.EnsureSuccessStatusCode();
    }
}
