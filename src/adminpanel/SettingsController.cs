/*
 * Serves admin panel settings under api/adminpanel/settings. Three GET actions return the login
 * image path, the allowed-roles string and the full settings DTO, and one POST updates those
 * settings. ITransientDependency has ABP register the controller as transient. Every action
 * forwards to the injected IAdminpanelSettingsAppService.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.Settings.Adminpanel;
using System.IO;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Content;
using Volo.Abp.DependencyInjection;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;

namespace gardenor.lims.adminpanel;

[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/settings")]
[ApiVersion("1.0")]
public class SettingsController:adminpanelController, IAdminpanelSettingsAppService, ITransientDependency
{
    /// <summary>
    /// This field is assigned only in the constructor and is readonly afterwards.
    /// </summary>
    private readonly IAdminpanelSettingsAppService AdminpanelSettingsAppService;
    public SettingsController( IAdminpanelSettingsAppService adminpanelSettingsAppService)
    {

        AdminpanelSettingsAppService = adminpanelSettingsAppService;

    }

    [HttpGet]
    [Route("GetLoginImagePath")]
    public async Task<string> GetLoginImagePathAsync()
    {
        return await AdminpanelSettingsAppService.GetLoginImagePathAsync();
    } 
    [HttpGet]
    [Route("GetAllowedRolesToEditUserSignature")]
    public async Task<string> GetAllowedRolesToEditUserSignatureAsync()
    {
        return await AdminpanelSettingsAppService.GetAllowedRolesToEditUserSignatureAsync();
    }
    
    [HttpGet]
    [Route("GetAdminPanelSettings")]
    public async Task<AdminpanelSettingsDto> GetAdminPanelSettingsAsync()
    {
        return await AdminpanelSettingsAppService.GetAdminPanelSettingsAsync();
    }
    /// <summary>
    /// The request supplies the image, resetImage, rolesCommaSeparated and mobileNumberRegex. The
    /// last three are passed on unchanged.
    /// </summary>
    [HttpPost]
    [Route("UpdateAdminPanelSettings")]
    public async Task UpdateAdminPanelSettingsAsync(IRemoteStreamContent image, bool resetImage, string rolesCommaSeparated, string mobileNumberRegex)
    {
        // When no file is uploaded, an empty MemoryStream is wrapped in its place. This way the
        // service always receives a non-null stream, which simply has zero length.
        if (image == null)
            image = new RemoteStreamContent(new MemoryStream());
        await AdminpanelSettingsAppService.UpdateAdminPanelSettingsAsync(image, resetImage, rolesCommaSeparated, mobileNumberRegex);
    }
}
