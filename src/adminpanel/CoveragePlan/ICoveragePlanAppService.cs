/*
 * Declares the coverage plan service contract and its data shapes. It covers plan reads and edits,
 * a provider-scoped select list and autocomplete, the activation switch, log and branch listings,
 * and Excel export and upload. Create and update inputs carry the full item list, which the
 * service treats as a replacement for the plan's current items. The edit form is read back in that
 * same shape.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.CoveragePlan;

public interface ICoveragePlanAppService : IApplicationService
{
    Task<ResultDto<CoveragePlanDto>> GetAsync(Guid id);
    Task<ResultDto<CoveragePlanDto>> GetCoveragePlanByNameAsync(string name);
    Task<ResultDto<PagedResultDto<CoveragePlanDto>>> GetListAsync(CoveragePlanGetListDto input);
    Task<ResultDto<PagedResultDto<CoveragePlanDto>>> GetCoveragePlansListForLinkedRequirementsAsync(CoveragePlanGetListDto input);
    Task<ResultDto<PagedResultDto<CoveragePlanLogDto>>> GetCoveragePlanLogListAsync(CoveragePlanLogGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCoveragePlansSelectTwoListByProviderIdAsync(Guid providerId);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCoveragePlansSelectTwoListByProviderIdForAutoCompleteAsync(Guid providerId, string term);
    Task<ResultDto<CoveragePlanDto>> CreateAsync(CreateCoveragePlanDto input);
    Task<ResultDto<CoveragePlanDto>> UpdateAsync(Guid id, UpdateCoveragePlanDto input);
    Task<ResultDto> DeleteAsync(Guid id);
    Task<ResultDto> DeleteManyAsync(List<Guid> ids);
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesForAutoCompleteAsync(string term);
    Task<ResultDto<List<CoveragePlanBranchDto>>> GetCoveragePlanBranchesAsync(Guid coveragePlanId);
    Task<ResultDto<CoveragePlanDto>> ToggleCoveragePlanActivationAsync(Guid id, bool isActive);
    Task<ResultDto<UpdateCoveragePlanDto>> GetForUpdateAsync(Guid id);
    Task<IRemoteStreamContent> ExportCoveragePlanAsync(Guid id);
    Task<ResultDto> UploadAsync(IRemoteStreamContent excelSheet);
}

public class CoveragePlanDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid ProviderId { get; set; }
    public string ProviderName { get; set; }
    public bool IsActive { get; set; }
}

public class CoveragePlanGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
    /// <summary>
    /// Optional; null lists plans of every provider.
    /// </summary>
    public Guid? ProviderId { get; set; }
}

public class CreateCoveragePlanDto
{
    public string Name { get; set; }
    public Guid ProviderId { get; set; }
    public string ProviderName { get; set; }
    /// <summary>
    /// Starts as an empty list, so a request that omits Items clears the plan's items instead of
    /// leaving them alone.
    /// </summary>
    public List<CoveragePlanItemDto> Items { get; set; } = new List<CoveragePlanItemDto>();
}

/// <summary>
/// Identical to the create shape; GetForUpdateAsync returns it so the edit form can post it
/// straight back.
/// </summary>
public class UpdateCoveragePlanDto : CreateCoveragePlanDto
{
}

public class CoveragePlanItemDto
{
    public string ServiceCode { get; set; }
    /// <summary>
    /// Non-nullable here, unlike the sheet row; upload converts only after rejecting null.
    /// </summary>
    public decimal Price { get; set; }
}

public class CoveragePlanLogDto
{
    public Guid CoveragePlanId { get; set; }
    public string Action { get; set; }
    public DateTime CreationTime { get; set; }
}

public class CoveragePlanLogGetListDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// Only logs of this plan are listed.
    /// </summary>
    public Guid CoveragePlanId { get; set; }
}

/// <summary>
/// Built from a join of branch links with branches.
/// </summary>
public class CoveragePlanBranchDto
{
    public Guid BranchId { get; set; }
    public string BranchName { get; set; }
}
