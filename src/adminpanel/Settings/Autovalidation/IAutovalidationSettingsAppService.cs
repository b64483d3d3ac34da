/*
 * Declares reading and replacing the autovalidation settings, which consist of one on/off flag.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Autovalidation;

public interface IAutovalidationSettingsAppService : IApplicationService
{
    Task UpdateAsync(AutovalidationSettingsDto input);
    Task<AutovalidationSettingsDto> GetAsync();
}

public class AutovalidationSettingsDto
{
    public bool IsEnabled { get; set; }
}
