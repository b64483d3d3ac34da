extern alias glab;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Glab;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using GlabStore = glab::GlabStandIn.GlabStore;

namespace gardenor.lims.Tests;

public class ApiFixture : IDisposable
{
    public string Folder { get; } = Directory.CreateTempSubdirectory("lims-tests-").FullName;
    public WebApplicationFactory<GlabStore> Glab { get; } = new WebApplicationFactory<GlabStore>();
    /// <summary>
    /// Start can replace this with a new host on the same folder, so the database file and web root
    /// carry over.
    /// </summary>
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
            // Every host and every test share this one file, so tests pick their own names and
            // codes to avoid reading each other's rows.
            builder.UseSetting("ConnectionStrings:Default", "Data Source=" + Path.Combine(Folder, "test.db"));
            builder.UseSetting(WebHostDefaults.WebRootKey, Path.Combine(Folder, "wwwroot"));
            builder.ConfigureServices(services => services.AddHttpClient<GlabClient>()
                .ConfigurePrimaryHttpMessageHandler(() => Glab.Server.CreateHandler()));
        });
    }

    public HttpClient Client(string user = "admin")
    {
        var client = App.CreateClient();
        // A null user sends no Authorization header, which leaves the request anonymous.
        if (user != null)
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", user);
        }

        return client;
    }

    public async Task<JsonNode> SendAsync(HttpMethod method, string url, object body = null)
    {
        // "Country/GetList" becomes "api/adminpanel/Country/GetList"; a url starting with '/' is
        // sent unchanged. Multipart and other HttpContent go as they are, other objects as JSON,
        // null as no body.
        using var request = new HttpRequestMessage(method, url.StartsWith('/') ? url : "api/adminpanel/" + url) { Content = body as HttpContent ?? (body == null ? null : JsonContent.Create(body)) };
        var response = await Client().SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        // Failure messages carry the status and body; a 2xx response whose body says success false
        // still passes here.
        Assert.True(response.IsSuccessStatusCode, response.StatusCode + " " + text);
        // An empty body gives null, since JsonNode.Parse rejects empty text.
        return text.Length == 0 ? null : JsonNode.Parse(text);
    }

    public Task<JsonNode> GetAsync(string url) => SendAsync(HttpMethod.Get, url);
    public async Task<JsonNode> DataAsync(string url) => (await GetAsync(url))["data"];
    public Task<JsonNode> PostAsync(string url, object body = null) => SendAsync(HttpMethod.Post, url, body);
    public Task<JsonNode> PutAsync(string url, object body = null) => SendAsync(HttpMethod.Put, url, body);
    public Task<JsonNode> DeleteAsync(string url) => SendAsync(HttpMethod.Delete, url);

    public static string Id(JsonNode result) => (string)result["data"]["id"];

    public static List<string> Texts(JsonNode items) => items.AsArray().Select(i => (string)i["text"]).ToList();

    public static MultipartFormDataContent Form(string fileField, byte[] file, params (string Name, string Value)[] fields)
    {
        var form = new MultipartFormDataContent();
        if (file != null)
        {
            // The file part is named after the field, so "Image" uploads as "Image.png".
            form.Add(new ByteArrayContent(file), fileField, fileField + ".png");
        }

        foreach (var (name, value) in fields)
        {
            form.Add(new StringContent(value), name);
        }

        return form;
    }

    public void Dispose()
    {
        App.Dispose();
        Glab.Dispose();
        // Pooled connections can keep test.db open, which would make the folder deletion below
        // fail.
        SqliteConnection.ClearAllPools();
        Directory.Delete(Folder, true);
    }
}

/// <summary>
/// xUnit gives every class in this collection the same ApiFixture instance and runs those classes
/// one after another.
/// </summary>
[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFixture>
{
}
