/*
 * Serves the common settings record only through inherited SettingsAppService members and adds
 * nothing here.
 */
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Settings.Common;

public class CommonSettingsAppService : SettingsAppService<CommonSettingDto>, ICommonSettingsAppService
{
    public CommonSettingsAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }
}
