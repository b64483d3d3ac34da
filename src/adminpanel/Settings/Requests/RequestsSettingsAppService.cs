/*
 * Gets both interface methods from the settings base, which keeps RequestsSettingDto as JSON in
 * one Setting row.
 */
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Settings.Requests;

public class RequestsSettingsAppService : SettingsAppService<RequestsSettingDto>, IRequestsSettingsAppService
{
    public RequestsSettingsAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }
}
