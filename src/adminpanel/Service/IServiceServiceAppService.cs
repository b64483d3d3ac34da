/*
 * Declares the service contract, where a profile service groups other services as children.
 * ServiceDto and CreateUpdateServiceDto both carry ChildServiceIds, so a profile's members travel
 * with it on reads and writes. The contract also covers lookup by code, two autocomplete variants,
 * a check on whether a service may become a profile, creation with an isMigrator switch, importing
 * a missing service by code, and resolving the parents of given children.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Service;

public interface IServiceServiceAppService : IApplicationService
{
    Task<ResultDto<ServiceDto>> GetAsync(Guid id);
    Task<ResultDto<ServiceDto>> GetByCodeAsync(string code);
    Task<ResultDto<PagedResultDto<ServiceDto>>> GetListAsync(ServiceGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServicesSelectTwoListAsync();
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetNotProfileServicesForAutoCompleteAsync(string term);
    Task<ResultDto<bool>> CheckIfServiceCanBeProfileAsync(Guid serviceId);
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetServicesForAutoCompleteAsync(string term);
    Task<ResultDto<ServiceDto>> CreateAsync(CreateUpdateServiceDto input, bool isMigrator = false);
    Task<ResultDto<bool>> TryEnsureExternalServiceMappingByCodeAsync(string code);
    Task<ResultDto<ServiceDto>> UpdateAsync(Guid id, CreateUpdateServiceDto input);
    Task<ResultDto> DeleteAsync(Guid id);
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetServiceNamesForAutoCompleteAsync(string term);
    Task<ResultDto<List<ServiceDto>>> GetServicesByIdsAsync(Guid[] ids);
    Task<ResultDto<List<Guid>>> GetParentServiceIdsAsync(Guid[] childServiceIds);
}

public class ServiceDto : EntityDto<Guid>
{
    public string Code { get; set; }
    public string Name { get; set; }
    public bool IsProfile { get; set; }
    /// <summary>
    /// Starts as an empty list, so an input that omits it means no children.
    /// </summary>
    public List<Guid> ChildServiceIds { get; set; } = new List<Guid>();
}

public class ServiceGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
    /// <summary>
    /// Null leaves profile status out of the filter; true or false limits the list to profiles or
    /// to non-profiles.
    /// </summary>
    public bool? IsProfile { get; set; }
}

public class CreateUpdateServiceDto
{
    public string Code { get; set; }
    public string Name { get; set; }
    public bool IsProfile { get; set; }
    public List<Guid> ChildServiceIds { get; set; } = new List<Guid>();
}
