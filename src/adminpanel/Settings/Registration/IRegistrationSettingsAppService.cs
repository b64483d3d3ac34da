/*
 * Contract for loading and saving registration settings, a DTO with one flag for whether a mobile
 * number is required.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Registration;

public interface IRegistrationSettingsAppService : IApplicationService
{
    Task UpdateAsync(RegistrationSettingsDto input);
    Task<RegistrationSettingsDto> GetAsync();
}

public class RegistrationSettingsDto
{
    public bool IsMobileNumberRequired { get; set; }
}
