extern alias glab;

using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Glab;
using GlabStore = glab::GlabStandIn.GlabStore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace gardenor.lims.Tests;

/// <summary>
/// The real host on a temporary SQLite file and web root, with its Glab client talking to the
/// Glab stand-in.
/// </summary>
public class ApiFixture : IDisposable
{
    public string Folder { get; } = Directory.CreateTempSubdirectory("lims-tests-").FullName;
    public WebApplicationFactory<GlabStore> Glab { get; } = new WebApplicationFactory<GlabStore>();
    public WebApplicationFactory<Program> App { get; private set; }

    public ApiFixture()
    {
        Directory.CreateDirectory(Path.Combine(Folder, "wwwroot"));
        Start();
    }

    public void Start()
    {
        App = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
        {
            builder.UseSetting("ConnectionStrings:Default", "Data Source=" + Path.Combine(Folder, "test.db"));
            builder.UseSetting(WebHostDefaults.WebRootKey, Path.Combine(Folder, "wwwroot"));
            builder.ConfigureServices(services => services.AddHttpClient<GlabClient>()
                .ConfigurePrimaryHttpMessageHandler(() => Glab.Server.CreateHandler()));
        });
    }

    public HttpClient Client(string user = "admin")
    {
        var client = App.CreateClient();
        if (user != null)
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", user);
        }

        return client;
    }

    public async Task<T> ReadAsync<T>(Task<HttpResponseMessage> request)
    {
        var response = await request;
        Assert.True(response.IsSuccessStatusCode, response.StatusCode + " " + await response.Content.ReadAsStringAsync());
        return await response.Content.ReadFromJsonAsync<T>();
    }

    public void Dispose()
    {
        App.Dispose();
        Glab.Dispose();
        SqliteConnection.ClearAllPools();
        Directory.Delete(Folder, true);
    }
}

[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFixture>
{
}
