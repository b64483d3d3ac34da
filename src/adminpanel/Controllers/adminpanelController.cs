/*
 * Gives the adminpanel API controllers a shared base whose constructor selects the adminpanel
 * resource for localized text.
 */
using gardenor.lims.adminpanel.Localization;
using Volo.Abp.AspNetCore.Mvc;

namespace gardenor.lims.adminpanel.Controllers;

/* Inherit your controllers from this class.
 */
public abstract class adminpanelController : AbpControllerBase
{
    protected adminpanelController()
    {
        LocalizationResource = typeof(adminpanelResource);
    }
}
