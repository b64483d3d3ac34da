/*
 * Exposes the autovalidation settings at api/autovalidation/Settings, with GET reading them and
 * PUT writing them through IAutovalidationSettingsAppService. It has its own area and remote
 * service name but reuses the admin panel base controller.
 */
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.Settings.Autovalidation;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;

namespace gardenor.lims.autovalidation.Settings;

[Area("autovalidation")]
[RemoteService(Name = "autovalidation")]
[Route("api/autovalidation/Settings")]
[ApiVersion("1.0")]
public class SettingsController : adminpanelController, IAutovalidationSettingsAppService
{
    private readonly IAutovalidationSettingsAppService AutovalidationSettingsAppService;
    public SettingsController(IAutovalidationSettingsAppService autovalidationSettingsAppService)
    {
        AutovalidationSettingsAppService = autovalidationSettingsAppService;
    }   
    
    /// <summary>
    /// PUT and GET share one path and differ only by HTTP method; this PUT returns no body.
    /// </summary>
    [HttpPut]
    public async Task UpdateAsync(AutovalidationSettingsDto input)
    {
        await AutovalidationSettingsAppService.UpdateAsync(input);
    }

    [HttpGet]
    public async Task<AutovalidationSettingsDto> GetAsync()
    {
        return await AutovalidationSettingsAppService.GetAsync();
    }
}
