/*
 * Declares the country service contract and the data shapes it exchanges. There is a read shape
 * carrying the key, a list request that adds a free-text filter to paging and sorting, and create
 * and update inputs sharing the same two fields.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Country;

public interface ICountryAppService : IApplicationService
{
    Task<ResultDto<CountryDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<CountryDto>>> GetListAsync(CountryGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCountriesSelectTwoList();
    Task<ResultDto<CountryDto>> CreateAsync(CreateCountryDto input);
    Task<ResultDto<CountryDto>> UpdateAsync(Guid id, UpdateCountryDto input);
    Task DeleteAsync(Guid id);
}

public class CountryDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public string Code { get; set; }
}

public class CountryGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreateCountryDto
{
    public string Name { get; set; }
    public string Code { get; set; }
}

/// <summary>
/// Adds nothing, so update requests accept exactly the create fields.
/// </summary>
public class UpdateCountryDto : CreateCountryDto
{
}
