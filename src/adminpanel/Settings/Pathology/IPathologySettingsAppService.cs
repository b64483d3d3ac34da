/*
 * Declares get and update for the pathology settings record, whose only field is the report footer
 * text.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Pathology;

public interface IPathologySettingsAppService : IApplicationService
{
    Task UpdateAsync(PathologySettingDto input);
    Task<PathologySettingDto> GetAsync();
}

public class PathologySettingDto
{
    public string ReportFooter { get; set; }
}
