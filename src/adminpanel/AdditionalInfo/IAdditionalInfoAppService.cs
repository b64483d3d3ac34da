/*
 * Declares the additional-info service contract and the DTOs it exchanges: a Guid-keyed read DTO,
 * a paged and sorted list request with a text filter, and a create input. The contract exposes
 * create, single get, paged list and a select list, but no update or delete.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.AdditionalInfo;

public interface IAdditionalInfoAppService : IApplicationService
{
    Task<ResultDto<AdditionalInfoDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<AdditionalInfoDto>>> GetListAsync(AdditionalInfoGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetAdditionalInfoSelectTwoListAsync();
    Task<ResultDto<AdditionalInfoDto>> CreateAsync(CreateAdditionalInfoDto input);
}

public class AdditionalInfoDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid AdditionalInfoTypeId { get; set; }
}

public class AdditionalInfoGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

/// <summary>
/// The service also passes this class as its update input type, so creating and updating share one
/// shape.
/// </summary>
public class CreateAdditionalInfoDto
{
    public string Name { get; set; }
    public Guid AdditionalInfoTypeId { get; set; }
}
