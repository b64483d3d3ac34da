/*
 * Declares the provider-category contract and its data shapes, which pair a name with an IsDefault
 * flag. Besides create, read, paged list, update and delete, it offers a lookup of the default
 * category, select options, an edit-form read and a name autocomplete. Every member but
 * DeleteAsync returns a ResultDto wrapper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.ProviderCategory;

public interface IProviderCategoryAppService : IApplicationService
{
    Task<ResultDto<ProviderCategoryDto>> CreateAsync(CreateUpdateProviderCategoryDto input);
    Task DeleteAsync(Guid id);
    Task<ResultDto<ProviderCategoryDto>> GetAsync(Guid id);
    Task<ResultDto<ProviderCategoryDto>> GetDefaultProviderCategoryAsync();
    Task<ResultDto<PagedResultDto<ProviderCategoryDto>>> GetListAsync(ProviderCategoryGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetProviderCategoriesSelectTwoListAsync();
    Task<ResultDto<CreateUpdateProviderCategoryDto>> GetProviderCategoryForUpdateAsync(Guid id);
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetProviderCategoryNamesForAutoCompleteAsync(string term);
    Task<ResultDto<ProviderCategoryDto>> UpdateAsync(Guid id, CreateUpdateProviderCategoryDto input);
}

public class ProviderCategoryDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public bool IsDefault { get; set; }
}

public class ProviderCategoryGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreateUpdateProviderCategoryDto
{
    public string Name { get; set; }
    /// <summary>
    /// When an entity with this flag set goes through ProviderCategoryAppService.SaveAsync, the
    /// flag is cleared on every other category.
    /// </summary>
    public bool IsDefault { get; set; }
}
