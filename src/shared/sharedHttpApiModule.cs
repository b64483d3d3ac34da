/*
 * Empty module whose dependency brings the ABP MVC module in with it.
 */
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Modularity;

namespace gardenor.lims.shared;

[DependsOn(typeof(AbpAspNetCoreMvcModule))]
public class sharedHttpApiModule : AbpModule
{
}
