/*
 * Declares the organization service contract and its shapes. Unlike the country contract, delete
 * reports a boolean result, and one DTO serves create, update and the edit-form read.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Organization;

public interface IOrganizationAppService : IApplicationService
{
    Task<ResultDto<OrganizationDto>> CreateAsync(CreateUpdateOrganizationDto input);
    /// <summary>
    /// Returns Ok(true) after removal, and a failed result carrying the shared not-found message
    /// when the id is unknown.
    /// </summary>
    Task<ResultDto<bool>> DeleteAsync(Guid id);
    Task<ResultDto<OrganizationDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<OrganizationDto>>> GetListAsync(OrganizationGetListDto input);
    Task<ResultDto<CreateUpdateOrganizationDto>> GetOrganizationForUpdateAsync(Guid id);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetOrganizationSelectTwoListAsync();
    Task<ResultDto<OrganizationDto>> UpdateAsync(Guid id, CreateUpdateOrganizationDto input);
}

public class OrganizationDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class OrganizationGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreateUpdateOrganizationDto
{
    public string Name { get; set; }
}
