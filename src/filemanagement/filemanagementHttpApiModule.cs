/*
 * Empty ABP module marking the file management HTTP API layer.
 */
using Volo.Abp.Modularity;

namespace gardenor.lims.filemanagement;

public class filemanagementHttpApiModule : AbpModule
{
}
