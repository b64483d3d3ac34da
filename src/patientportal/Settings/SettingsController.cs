/*
 * Handles patient-portal settings at api/patientportal/Settings. GET and PUT read and write the
 * general settings, while AddBannerAd and GetBannerAd handle a banner image through their own
 * routes. Every action forwards to IPatientportalSettingsAppService unchanged.
 */
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.Settings.Patientportal;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Content;

namespace gardenor.lims.patientportal.Settings;

[Area("patientportal")]
[RemoteService(Name = "patientportal")]
[Route("api/patientportal/Settings")]
[ApiVersion("1.0")]
public class SettingsController : adminpanelController,IPatientportalSettingsAppService
{
    private readonly IPatientportalSettingsAppService PatientportalSettingsAppService;
    public SettingsController(IPatientportalSettingsAppService patientportalSettingsAppService)
    {
        PatientportalSettingsAppService = patientportalSettingsAppService;
    }

    /// <summary>
    /// The image arrives as IRemoteStreamContent, ABP's wrapper for an uploaded stream with its
    /// file name and content type, so the client sends it as a file upload rather than as JSON.
    /// </summary>
    [HttpPost("AddBannerAd")]
    public async Task AddBannerAdAsync(IRemoteStreamContent image)
    {
        await PatientportalSettingsAppService.AddBannerAdAsync(image);
    }

    [HttpGet("GetBannerAd")]
    public async Task<BannerAdSettingsDto> GetBannerAdAsync()
    {
        return await PatientportalSettingsAppService.GetBannerAdAsync();
    }

    [HttpPut]
    public async Task UpdateAsync(PatientportalSettingsDto input)
    {
        await PatientportalSettingsAppService.UpdateAsync(input);
    }

    [HttpGet]
    public async Task<PatientportalSettingsDto> GetAsync()
    {
        return await PatientportalSettingsAppService.GetAsync();
    }
}
