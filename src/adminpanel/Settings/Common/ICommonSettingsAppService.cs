/*
 * Declares get and update for the common settings record, which holds LabName and a CurrencyCode.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Common;

public interface ICommonSettingsAppService : IApplicationService
{
    Task UpdateAsync(CommonSettingDto input);
    Task<CommonSettingDto> GetAsync();
}

public class CommonSettingDto
{
    public string LabName { get; set; }
    public string CurrencyCode { get; set; }
}
