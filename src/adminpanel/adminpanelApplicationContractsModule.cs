/*
 * Registers the module's localization resource with ABP's localization options, with English as
 * its default culture.
 */
using gardenor.lims.adminpanel.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace gardenor.lims.adminpanel;

public class adminpanelApplicationContractsModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options => options.Resources.Add<adminpanelResource>("en"));
    }
}
