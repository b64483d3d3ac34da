/*
 * Sets up the host after its dependency module: SQLite for the admin panel context, a typed HTTP
 * client, API versioning and authorization, and database creation on startup.
 */
using System;
using Asp.Versioning;
using gardenor.lims.adminpanel;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Glab;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;

namespace gardenor.lims;

[DependsOn(typeof(adminpanelHttpApiModule))]
public class adminpanelHttpApiHostModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var configuration = context.Services.GetConfiguration();
        context.Services.AddDbContext<adminpanelDbContext>(options => options.UseSqlite(configuration.GetConnectionString("Default")));
        // The base address is read when a GlabClient is built, so a missing Glab:BaseUrl fails
        // there rather than at startup.
        context.Services.AddHttpClient<GlabClient>(client => client.BaseAddress = new Uri(configuration["Glab:BaseUrl"]));
        context.Services.AddApiVersioning(options =>
        {
            options.DefaultApiVersion = new ApiVersion(1, 0);
            options.AssumeDefaultVersionWhenUnspecified = true;
        }).AddMvc();
        context.Services.AddAuthorization();
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        // The context is registered as scoped, so it is resolved inside a scope that also disposes
        // it.
        using var scope = context.ServiceProvider.CreateScope();
        // EnsureCreated builds the schema only when the database is new and applies no migrations.
        scope.ServiceProvider.GetRequiredService<adminpanelDbContext>().Database.EnsureCreated();
    }
}
