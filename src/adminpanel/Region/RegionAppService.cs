/*
 * Implements regions on the generic CRUD base with two queries of its own, a lookup by name and a
 * city-scoped option list. Each one passes a predicate to an inherited helper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using gardenor.lims.adminpanel.RegionP;

namespace gardenor.lims.adminpanel.Region;

public class Region : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid CityId { get; set; }
}

public class RegionAppService : CrudOperationAppService<Region, RegionDto, CreateRegionDto, UpdateRegionDto, RegionGetListDto>, IRegionAppService
{
    public RegionAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    public Task<ResultDto<RegionDto>> GetRegionByNameAsync(string name) => FindOneAsync(r => r.Name == name);

    /// <summary>
    /// Only regions whose CityId equals the argument become options.
    /// </summary>
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetRegionsSelectTwoListByCityIdAsync(Guid cityId) =>
        ToSelectTwoListAsync(r => r.CityId == cityId);
}
