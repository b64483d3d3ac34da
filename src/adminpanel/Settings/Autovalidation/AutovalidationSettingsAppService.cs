/*
 * Serves the autovalidation settings record only through the inherited SettingsAppService members
 * and adds nothing of its own.
 */
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Settings.Autovalidation;

public class AutovalidationSettingsAppService : SettingsAppService<AutovalidationSettingsDto>, IAutovalidationSettingsAppService
{
    public AutovalidationSettingsAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }
}
