/*
 * Contract for reading every stored Setting row at once, whatever settings DTO wrote it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.User;

public interface IUserAppService : IApplicationService
{
    Task<List<Setting>> GetAllSettingsAsync();
}
