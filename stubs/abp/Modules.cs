// Stand-ins for ABP's pre-built HTTP API modules and the tenant and branch extension modules,
// which the registry does not serve. They have no endpoints here; the account module adds the
// sign-in stand-in and the permission management module adds the permission stand-in.
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.Users;

namespace Volo.Abp.Account
{
    public class AbpAccountHttpApiModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddAuthentication(StandInBearerHandler.SchemeName)
                .AddScheme<AuthenticationSchemeOptions, StandInBearerHandler>(StandInBearerHandler.SchemeName, null);
        }
    }
}

namespace Volo.Abp.PermissionManagement.HttpApi
{
    public class AbpPermissionManagementHttpApiModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddSingleton<IAuthorizationPolicyProvider, PermissionPolicyProvider>();
        }
    }
}

namespace Volo.Abp.Identity
{
    public class AbpIdentityHttpApiModule : AbpModule
    {
    }
}

namespace Volo.Abp.TenantManagement
{
    public class AbpTenantManagementHttpApiModule : AbpModule
    {
    }
}

namespace Volo.Abp.FeatureManagement
{
    public class AbpFeatureManagementHttpApiModule : AbpModule
    {
    }
}

namespace Volo.Abp.SettingManagement
{
    public class AbpSettingManagementHttpApiModule : AbpModule
    {
    }
}

namespace AbpExt.TenantIdentityClientConfig
{
    public class AbpExtTenantIdentityClientConfigHttpApiModule : AbpModule
    {
    }
}

namespace AbpExt.BranchAuthorityManagement
{
    public class BranchAuthorityManagementHttpApiModule : AbpModule
    {
    }
}
