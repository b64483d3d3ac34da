/*
 * Implements provider categories on the generic CRUD base and adds handling for the single default
 * category. GetDefaultProviderCategoryAsync looks up a flagged category. The SaveAsync override
 * turns the flag off on other rows before the base save runs, so those changes are already pending
 * in the same context when that save runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.ProviderCategory;

public class ProviderCategory : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public bool IsDefault { get; set; }
}

public class ProviderCategoryAppService : CrudOperationAppService<ProviderCategory, ProviderCategoryDto, CreateUpdateProviderCategoryDto, CreateUpdateProviderCategoryDto, ProviderCategoryGetListDto>, IProviderCategoryAppService
{
    public ProviderCategoryAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    public Task<ResultDto<ProviderCategoryDto>> GetDefaultProviderCategoryAsync() => FindOneAsync(c => c.IsDefault);

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetProviderCategoriesSelectTwoListAsync() => ToSelectTwoListAsync();

    public Task<ResultDto<CreateUpdateProviderCategoryDto>> GetProviderCategoryForUpdateAsync(Guid id) =>
        MapForUpdateAsync<CreateUpdateProviderCategoryDto>(id);

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetProviderCategoryNamesForAutoCompleteAsync(string term) =>
        GetAutoCompleteAsync(term);

    /// <summary>
    /// The query is skipped when IsDefault is false. The Id check excludes the entity itself, which
    /// matters on update. For example, if A is the default and B is saved as default, A becomes
    /// false and B stays true.
    /// </summary>
    protected override async Task<ResultDto<ProviderCategoryDto>> SaveAsync(ProviderCategory entity, bool isNew)
    {
        if (entity.IsDefault)
        {
            foreach (var other in await Entities.Where(c => c.IsDefault && c.Id != entity.Id).ToListAsync())
            {
                other.IsDefault = false;
            }
        }

        return await base.SaveAsync(entity, isNew);
    }
}
