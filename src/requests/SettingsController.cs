/*
 * Forwards requests-module settings at api/requests/Settings to IRequestsSettingsAppService, with
 * GET reading and PUT writing and no logic in between.
 */
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.Settings.Requests;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;

namespace gardenor.lims.requests;

[Area("requests")]
[RemoteService(Name = "requests")]
[Route("api/requests/Settings")]
[ApiVersion("1.0")]
public class SettingsController : adminpanelController, IRequestsSettingsAppService
{
    /// <summary>
    /// Assigned once in the constructor from dependency injection and readonly afterwards, so both
    /// actions use the same instance for the controller's lifetime.
    /// </summary>
    private readonly IRequestsSettingsAppService RequestsSettingsAppService;
    public SettingsController(IRequestsSettingsAppService requestsSettingsAppService)
    {
        RequestsSettingsAppService = requestsSettingsAppService;
    }

    [HttpPut]
    public async Task UpdateAsync(RequestsSettingDto input)
    {
        await RequestsSettingsAppService.UpdateAsync(input);
    }

    [HttpGet]
    public async Task<RequestsSettingDto> GetAsync()
    {
        return await RequestsSettingsAppService.GetAsync();
    }
}
