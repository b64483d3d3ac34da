/*
 * Contract for loading and saving request settings, a DTO with one flag for whether urgent
 * requests are allowed.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Settings.Requests;

public interface IRequestsSettingsAppService : IApplicationService
{
    Task UpdateAsync(RequestsSettingDto input);
    Task<RequestsSettingDto> GetAsync();
}

public class RequestsSettingDto
{
    public bool AllowUrgentRequests { get; set; }
}
