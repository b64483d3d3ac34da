/*
 * Persists organizations, records holding only a name, through the generic CRUD base, replacing
 * only delete with a version that answers with a boolean result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Organization;

public class Organization : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}

public class OrganizationAppService : CrudOperationAppService<Organization, OrganizationDto, CreateUpdateOrganizationDto, CreateUpdateOrganizationDto, OrganizationGetListDto>, IOrganizationAppService
{
    public OrganizationAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// Hides the base delete with a different return type. It loads by key, fails with the shared
    /// not-found message if absent, and otherwise removes and saves at once.
    /// </summary>
    public new async Task<ResultDto<bool>> DeleteAsync(Guid id)
    {
        var organization = await Entities.FindAsync(id);
        if (organization == null)
        {
            return ResultDto<bool>.Fail(NotFoundMessage);
        }

        Entities.Remove(organization);
        await DbContext.SaveChangesAsync();
        return ResultDto<bool>.Ok(true);
    }

    /// <summary>
    /// Reuses the create/update DTO as the edit-form shape.
    /// </summary>
    public Task<ResultDto<CreateUpdateOrganizationDto>> GetOrganizationForUpdateAsync(Guid id) =>
        MapForUpdateAsync<CreateUpdateOrganizationDto>(id);

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetOrganizationSelectTwoListAsync() => ToSelectTwoListAsync();
}
