/*
 * Defines an additional-info record linked to its type by AdditionalInfoTypeId. Its service
 * inherits create, read and list handling from the shared CRUD base over the admin database
 * context.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.AdditionalInfo;

public class AdditionalInfo : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid AdditionalInfoTypeId { get; set; }
}

public class AdditionalInfoAppService : CrudOperationAppService<AdditionalInfo, AdditionalInfoDto, CreateAdditionalInfoDto, CreateAdditionalInfoDto, AdditionalInfoGetListDto>, IAdditionalInfoAppService
{
    public AdditionalInfoAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// Calls the base select-list helper with no predicate, unlike the type service, which narrows
    /// its select list by entity type.
    /// </summary>
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetAdditionalInfoSelectTwoListAsync() => ToSelectTwoListAsync();
}
