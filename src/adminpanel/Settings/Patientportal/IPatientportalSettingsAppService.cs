/*
 * Declares the patient portal settings contract: get and update for the registration flag, plus
 * storing and reading a banner image path, which is kept in a separate BannerAdSettingsDto record.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Settings.Patientportal;

public interface IPatientportalSettingsAppService : IApplicationService
{
    Task AddBannerAdAsync(IRemoteStreamContent image);
    Task<BannerAdSettingsDto> GetBannerAdAsync();
    Task UpdateAsync(PatientportalSettingsDto input);
    Task<PatientportalSettingsDto> GetAsync();
}

public class PatientportalSettingsDto
{
    public bool IsRegistrationEnabled { get; set; }
}

public class BannerAdSettingsDto
{
    public string ImagePath { get; set; }
}
