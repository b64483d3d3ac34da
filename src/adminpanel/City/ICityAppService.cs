/*
 * Declares the city service contract and its DTOs: a Guid-keyed read DTO with its StateId, a paged
 * and sorted list request with a text filter, and a create input. The update input inherits every
 * field of the create input, so an update can also move a city to another state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.City;

public interface ICityAppService : IApplicationService
{
    Task<ResultDto<CityDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<CityDto>>> GetListAsync(CityGetListDto input);
    /// <summary>
    /// Returns only the cities whose StateId equals the given id.
    /// </summary>
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid stateId);
    Task<ResultDto<CityDto>> CreateAsync(CreateCityDto input);
    Task<ResultDto<CityDto>> UpdateAsync(Guid id, UpdateCityDto input);
    /// <summary>
    /// Returns a plain Task. CityAppService does not declare it, so the base class provides the
    /// implementation.
    /// </summary>
    Task DeleteAsync(Guid id);
}

public class CityDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid StateId { get; set; }
}

public class CityGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreateCityDto
{
    public string Name { get; set; }
    public Guid StateId { get; set; }
}

public class UpdateCityDto : CreateCityDto
{
}
