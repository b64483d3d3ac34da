/*
 * Serves registration settings at api/registration/Settings, forwarding GET to read and PUT to
 * write through IRegistrationSettingsAppService. The class implements that interface, so its
 * actions must match the contract signature for signature.
 */
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.Settings.Registration;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;

namespace gardenor.lims.registration;

[Area("registration")]
[RemoteService(Name = "registration")]
[Route("api/registration/Settings")]
[ApiVersion("1.0")]
public class SettingsController : adminpanelController, IRegistrationSettingsAppService
{
    private readonly IRegistrationSettingsAppService RegistrationSettingsAppService;
    public SettingsController(IRegistrationSettingsAppService registrationSettingsAppService)
    {
        RegistrationSettingsAppService = registrationSettingsAppService;
    }

    /// <summary>
    /// PUT sends a RegistrationSettingsDto and gets no body back, while GET on the same path
    /// returns the current settings.
    /// </summary>
    [HttpPut]
    public async Task UpdateAsync(RegistrationSettingsDto input)
    {
        await RegistrationSettingsAppService.UpdateAsync(input);
    }

    [HttpGet]
    public async Task<RegistrationSettingsDto> GetAsync()
    {
        return await RegistrationSettingsAppService.GetAsync();
    }
}
