/*
 * Defines the Country entity and its application service. Get, list, create, update and delete all
 * come from the generic CRUD base bound to the admin panel DbContext, and the service adds only a
 * select-list lookup over all countries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Country;

public class Country : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }
}

public class CountryAppService : CrudOperationAppService<Country, CountryDto, CreateCountryDto, UpdateCountryDto, CountryGetListDto>, ICountryAppService
{
    public CountryAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCountriesSelectTwoList() => ToSelectTwoListAsync();
}
