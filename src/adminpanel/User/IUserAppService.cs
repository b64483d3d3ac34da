using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.User;

public interface IUserAppService : IApplicationService
{
    Task GetAllSettingsAsync();
}
