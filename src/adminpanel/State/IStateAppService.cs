/*
 * Contract and DTOs for managing states, each tied to a country by CountryId: lookup by id, a
 * paged list filtered on name, a select-box list for one country, create, update and delete. All
 * but delete wrap their data in ResultDto.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.State;

public interface IStateAppService : IApplicationService
{
    Task<ResultDto<StateDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<StateDto>>> GetListAsync(StateGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId);
    Task<ResultDto<StateDto>> CreateAsync(CreateStateDto input);
    Task<ResultDto<StateDto>> UpdateAsync(Guid id, UpdateStateDto input);
    Task DeleteAsync(Guid id);
}

public class StateDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid CountryId { get; set; }
}

/// <summary>
/// Filter is matched against Name only; CountryId plays no part in the paged list.
/// </summary>
public class StateGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreateStateDto
{
    public string Name { get; set; }
    public Guid CountryId { get; set; }
}

public class UpdateStateDto : CreateStateDto
{
}
