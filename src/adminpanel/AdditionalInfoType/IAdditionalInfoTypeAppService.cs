/*
 * Declares the contract for additional-info types and their DTOs. Both the read DTO and the create
 * input carry the EntityType scope next to the name. The update input inherits every field of the
 * create input, so one shape serves both. The two per-entity-type lookups take the type as a plain
 * string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.AdditionalInfoType;

public interface IAdditionalInfoTypeAppService : IApplicationService
{
    Task<ResultDto<AdditionalInfoTypeDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<AdditionalInfoTypeDto>>> GetListAsync(AdditionalInfoTypeGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetAdditionalInfoTypesSelectTwoListAsync(string entityType);
    /// <summary>
    /// Returns full DTOs rather than id and text pairs, for callers that need EntityType as well as
    /// the name.
    /// </summary>
    Task<ResultDto<List<AdditionalInfoTypeDto>>> GetAdditionalInfoTypesListAsync(string entityType);
    Task<ResultDto<AdditionalInfoTypeDto>> CreateAsync(CreateAdditionalInfoTypeDto input);
    Task<ResultDto<AdditionalInfoTypeDto>> UpdateAsync(Guid id, UpdateAdditionalInfoTypeDto input);
}

public class AdditionalInfoTypeDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public string EntityType { get; set; }
}

public class AdditionalInfoTypeGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreateAdditionalInfoTypeDto
{
    public string Name { get; set; }
    public string EntityType { get; set; }
}

/// <summary>
/// Adds no fields of its own, so an update can change EntityType as well as Name.
/// </summary>
public class UpdateAdditionalInfoTypeDto : CreateAdditionalInfoTypeDto
{
}
