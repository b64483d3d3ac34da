/*
 * Declares the admin panel's HTTP API module. DependsOn pulls in the shared, contracts, account,
 * identity, permission, tenant, feature, file, setting and branch API modules, so ABP configures
 * them before this one. ConfigureServices then sets up localization, and that is the only
 * configuration this module makes.
 */
using Asp.Versioning;
using gardenor.lims.adminpanel.Localization;
using gardenor.lims.filemanagement;
using gardenor.lims.shared;
using Localization.Resources.AbpUi;
using Volo.Abp.Account;
using Volo.Abp.Identity;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.PermissionManagement.HttpApi;
using Volo.Abp.SettingManagement;
using Volo.Abp.Users;
using Volo.Abp.TenantManagement;
using Volo.Abp.FeatureManagement;
using AbpExt.TenantIdentityClientConfig;
using AbpExt.BranchAuthorityManagement;

namespace gardenor.lims.adminpanel;

[DependsOn(
    typeof(sharedHttpApiModule),
    typeof(adminpanelApplicationContractsModule),
    typeof(AbpAccountHttpApiModule),
    typeof(AbpIdentityHttpApiModule),
    typeof(AbpPermissionManagementHttpApiModule),
    typeof(AbpTenantManagementHttpApiModule),
    typeof(AbpFeatureManagementHttpApiModule),
    typeof(filemanagementHttpApiModule),
    typeof(AbpExtTenantIdentityClientConfigHttpApiModule),
    typeof(AbpSettingManagementHttpApiModule),
    typeof(BranchAuthorityManagementHttpApiModule)
)]
public class adminpanelHttpApiModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        ConfigureLocalization();
    }

    private void ConfigureLocalization()
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            // Adding AbpUiResource as a base type means a key missing from adminpanelResource is
            // looked up in the ABP UI texts instead.
            options.Resources
                .Get<adminpanelResource>()
                .AddBaseTypes(
                    typeof(AbpUiResource)
                );
        });
    }
}
