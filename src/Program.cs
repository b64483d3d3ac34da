/*
 * Starts the web host. It registers the application module's services, builds the app and
 * initializes the module. It then adds static files, authentication before authorization, and
 * controller routes, and runs.
 */
using gardenor.lims;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
var abpApplication = await builder.Services.AddApplicationAsync<adminpanelHttpApiHostModule>();
var app = builder.Build();
await abpApplication.InitializeAsync(app.Services);
app.UseStaticFiles();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
await app.RunAsync();

public partial class Program
{
}
