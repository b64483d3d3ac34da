/*
 * Returns all Setting rows of the admin panel context unfiltered, so each settings DTO's JSON row,
 * keyed by its type name, appears in the list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.CRUDOperation;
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

    public Task<List<Setting>> GetAllSettingsAsync() => _dbContext.Settings.ToListAsync();
}
