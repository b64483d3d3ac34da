// Stand-in for the Glab server: keeps branches, patients and services in memory behind the
// endpoints that the admin panel's GlabClient calls, plus POST api/patients to load a patient.
using GlabStandIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSingleton<GlabStore>();
var app = builder.Build();

app.MapGet("api/branches", (GlabStore store) => store.Branches.Values);
app.MapPost("api/branches", (GlabStore store, GlabRecord branch) =>
    store.Branches.TryAdd(branch.Code, branch) ? Results.Ok() : Results.Conflict());
app.MapGet("api/patients/count", (GlabStore store) => store.Patients.Count);
app.MapGet("api/patients/{code}", (GlabStore store, string code) =>
    store.Patients.TryGetValue(code, out var patient) ? Results.Ok(patient) : Results.NotFound());
app.MapPost("api/patients", (GlabStore store, GlabPatient patient) =>
{
    store.Patients[patient.Code] = patient;
    return Results.Ok();
});
app.MapGet("api/services/{code}", (GlabStore store, string code) =>
    store.Services.TryGetValue(code, out var service) ? Results.Ok(service) : Results.NotFound());
app.MapPost("api/services", (GlabStore store, GlabRecord service) =>
    store.Services.TryAdd(service.Code, service) ? Results.Ok() : Results.Conflict());

app.Run();
