/*
 * Stores cities, each belonging to a state through StateId, and serves them through the shared
 * CRUD base. The one added lookup lists the cities of a single state as select-list items.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.City;

public class City : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid StateId { get; set; }
}

public class CityAppService : CrudOperationAppService<City, CityDto, CreateCityDto, UpdateCityDto, CityGetListDto>, ICityAppService
{
    public CityAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// Filters by exact StateId and passes the predicate to the base select-list helper.
    /// </summary>
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid stateId) =>
        ToSelectTwoListAsync(c => c.StateId == stateId);
}
