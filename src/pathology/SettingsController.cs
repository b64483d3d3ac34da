/*
 * Forwards pathology settings reads (GET) and updates (PUT) at api/pathology/Settings to
 * IPathologySettingsAppService. It adds no checks or mapping, so the DTO passes through unchanged
 * in both directions.
 */
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.Settings.Pathology;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;

namespace gardenor.lims.pathology;

[Area("pathology")]
[RemoteService(Name = "pathology")]
[Route("api/pathology/Settings")]
[ApiVersion("1.0")]
public class SettingsController : adminpanelController, IPathologySettingsAppService
{
    private readonly IPathologySettingsAppService PathologySettingsAppService;
    public SettingsController (IPathologySettingsAppService pathologySettingsAppService)
    {
        PathologySettingsAppService = pathologySettingsAppService;
    }

    /// <summary>
    /// Both actions share this route; PUT expects a PathologySettingDto in the request and returns
    /// no body.
    /// </summary>
    [HttpPut]
    public async Task UpdateAsync(PathologySettingDto input)
    {
        await PathologySettingsAppService.UpdateAsync(input);
    }

    [HttpGet]
    public async Task<PathologySettingDto> GetAsync()
    {
        return await PathologySettingsAppService.GetAsync();
    }
}
