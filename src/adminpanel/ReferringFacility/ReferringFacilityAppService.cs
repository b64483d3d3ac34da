/*
 * Implements referring facilities on the generic CRUD base. The generic arguments make
 * ReferringFacilityDto the create input and UpdateReferringFacilityArgs the update input. The only
 * member added here exposes the inherited select-option list, with no predicate, under the method
 * name the interface requires.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using gardenor.lims.adminpanel.Args.ReferringFacility;

namespace gardenor.lims.adminpanel.ReferringFacility;

public class ReferringFacility : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid? RegionId { get; set; }
}

public class ReferringFacilityAppService : CrudOperationAppService<ReferringFacility, ReferringFacilityDto, ReferringFacilityDto, UpdateReferringFacilityArgs, GetListReferringFacilityDto>, IReferringFacilityAppService
{
    public ReferringFacilityAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetReferringFacilitySelectTwoListAsync() => ToSelectTwoListAsync();
}
