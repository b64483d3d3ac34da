/*
 * Stores additional-info types, each scoped to an EntityType string, and serves them through the
 * shared CRUD base. Two extra lookups narrow the set to one entity type: one returns select-list
 * items, the other returns full DTOs sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.AdditionalInfoType;

public class AdditionalInfoType : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string EntityType { get; set; }
}

public class AdditionalInfoTypeAppService : CrudOperationAppService<AdditionalInfoType, AdditionalInfoTypeDto, CreateAdditionalInfoTypeDto, UpdateAdditionalInfoTypeDto, AdditionalInfoTypeGetListDto>, IAdditionalInfoTypeAppService
{
    public AdditionalInfoTypeAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// Matches by equality on EntityType, so only types registered under exactly this value are
    /// offered.
    /// </summary>
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetAdditionalInfoTypesSelectTwoListAsync(string entityType) =>
        ToSelectTwoListAsync(t => t.EntityType == entityType);

    /// <summary>
    /// Loads the filtered, name-ordered rows before mapping. MapToDto therefore runs in memory on
    /// loaded entities and is never translated into the database query.
    /// </summary>
    public async Task<ResultDto<List<AdditionalInfoTypeDto>>> GetAdditionalInfoTypesListAsync(string entityType) =>
        ResultDto<List<AdditionalInfoTypeDto>>.Ok((await Entities.Where(t => t.EntityType == entityType).OrderBy(t => t.Name).ToListAsync())
            .Select(MapToDto).ToList());
}
