/*
 * Serves the pathology settings record through inherited SettingsAppService members; the
 * constructor only forwards the context.
 */
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Settings.Pathology;

public class PathologySettingsAppService : SettingsAppService<PathologySettingDto>, IPathologySettingsAppService
{
    public PathologySettingsAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }
}
