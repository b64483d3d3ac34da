using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace gardenor.lims.adminpanel.User;

public class UserAppService : IUserAppService, ITransientDependency
{
    private readonly adminpanelDbContext _dbContext;

    public UserAppService(adminpanelDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task GetAllSettingsAsync() => await _dbContext.Settings.ToListAsync();
}
