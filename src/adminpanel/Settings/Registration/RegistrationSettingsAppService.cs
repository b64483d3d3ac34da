/*
 * Implements the interface through the generic settings base, which keeps RegistrationSettingsDto
 * as JSON in one Setting row.
 */
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Settings.Registration;

public class RegistrationSettingsAppService : SettingsAppService<RegistrationSettingsDto>, IRegistrationSettingsAppService
{
    public RegistrationSettingsAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }
}
