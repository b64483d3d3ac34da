/*
 * State entity and its service; the CRUD base supplies the standard members, and the country
 * select list hands a CountryId predicate to the base helper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.State;

public class State : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid CountryId { get; set; }
}

public class StateAppService : CrudOperationAppService<State, StateDto, CreateStateDto, UpdateStateDto, StateGetListDto>, IStateAppService
{
    public StateAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// An unknown countryId gives a successful, empty list rather than a failure.
    /// </summary>
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId) =>
        ToSelectTwoListAsync(s => s.CountryId == countryId);
}
