/*
 * Implements the service catalogue on the generic CRUD base and stores profile membership as
 * ServiceProfileItem rows, each linking a ProfileId to a child ServiceId. Create and update save
 * the Service through the base first. ReplaceChildrenAsync then rewrites that profile's rows in a
 * second save. Creation also sends the code and name to GlabClient unless isMigrator is set, and
 * the import path sets that flag. MapToDto attaches child ids whenever it builds a DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Glab;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Microsoft.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.Service;

public class Service : ICrudEntity
{
    public Guid Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public bool IsProfile { get; set; }
}

/// <summary>
/// Join row linking a profile (ProfileId) to one member service (ServiceId). ReplaceChildrenAsync
/// applies Distinct, which keeps duplicate pairs for one profile out.
/// </summary>
public class ServiceProfileItem
{
    public long Id { get; set; }
    public Guid ProfileId { get; set; }
    public Guid ServiceId { get; set; }
}

public class ServiceServiceAppService : CrudOperationAppService<Service, ServiceDto, CreateUpdateServiceDto, CreateUpdateServiceDto, ServiceGetListDto>, IServiceServiceAppService
{
    private readonly GlabClient _glabClient;

    public ServiceServiceAppService(adminpanelDbContext dbContext, GlabClient glabClient) : base(dbContext)
    {
        _glabClient = glabClient;
    }

    private DbSet<ServiceProfileItem> ProfileItems => DbContext.Set<ServiceProfileItem>();

    public Task<ResultDto<ServiceDto>> GetByCodeAsync(string code) => FindOneAsync(s => s.Code == code);

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServicesSelectTwoListAsync() => ToSelectTwoListAsync();

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetNotProfileServicesForAutoCompleteAsync(string term) =>
        GetCodeAndNameAutoCompleteAsync(term, notProfileOnly: true);

    /// <summary>
    /// A service that any profile lists as a child cannot become a profile, so one matching row
    /// makes this false.
    /// </summary>
    public async Task<ResultDto<bool>> CheckIfServiceCanBeProfileAsync(Guid serviceId) =>
        ResultDto<bool>.Ok(!await ProfileItems.AnyAsync(i => i.ServiceId == serviceId));

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetServicesForAutoCompleteAsync(string term) =>
        GetCodeAndNameAutoCompleteAsync(term, notProfileOnly: false);

    /// <summary>
    /// A failed base create is returned untouched, so GlabClient and membership rows are only
    /// reached for a saved service. HttpRequestException is swallowed, while any other exception
    /// from the client propagates after the row is saved.
    /// </summary>
    public async Task<ResultDto<ServiceDto>> CreateAsync(CreateUpdateServiceDto input, bool isMigrator = false)
    {
        var result = await base.CreateAsync(input);
        if (!result.Success)
        {
            return result;
        }

        if (!isMigrator)
        {
            try
            {
                await _glabClient.CreateServiceAsync(new GlabService { Code = input.Code, Name = input.Name });
            }
            catch (HttpRequestException)
            {
                // The service stays saved even when Glab is not reachable.
            }
        }

        return await ReplaceChildrenAsync(result, input.ChildServiceIds);
    }

    /// <summary>
    /// Returns true when the code already exists locally and false when GlabClient has nothing for
    /// it. Otherwise it creates a local copy with isMigrator set, so nothing is sent back to
    /// GlabClient, and with no children.
    /// </summary>
    public async Task<ResultDto<bool>> TryEnsureExternalServiceMappingByCodeAsync(string code)
    {
        if (await Entities.AnyAsync(s => s.Code == code))
        {
            return ResultDto<bool>.Ok(true);
        }

        var glabService = await _glabClient.GetServiceAsync(code);
        if (glabService == null)
        {
            return ResultDto<bool>.Ok(false);
        }

        var result = await CreateAsync(new CreateUpdateServiceDto { Code = glabService.Code, Name = glabService.Name }, isMigrator: true);
        return result.Success ? ResultDto<bool>.Ok(true) : ResultDto<bool>.Fail(result.Message);
    }

    /// <summary>
    /// A null ChildServiceIds after a successful update clears every child.
    /// </summary>
    public override async Task<ResultDto<ServiceDto>> UpdateAsync(Guid id, CreateUpdateServiceDto input)
    {
        var result = await base.UpdateAsync(id, input);
        return result.Success ? await ReplaceChildrenAsync(result, input.ChildServiceIds) : result;
    }

    /// <summary>
    /// Hides the base delete. It removes, in the same SaveChangesAsync call as the service row,
    /// every membership row that names the service as profile or as child.
    /// </summary>
    public new async Task<ResultDto> DeleteAsync(Guid id)
    {
        var service = await Entities.FindAsync(id);
        if (service == null)
        {
            return ResultDto.Fail(NotFoundMessage);
        }

        Entities.Remove(service);
        ProfileItems.RemoveRange(ProfileItems.Where(i => i.ProfileId == id || i.ServiceId == id));
        await DbContext.SaveChangesAsync();
        return ResultDto.Ok();
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetServiceNamesForAutoCompleteAsync(string term) => GetAutoCompleteAsync(term);

    public async Task<ResultDto<List<ServiceDto>>> GetServicesByIdsAsync(Guid[] ids) =>
        ResultDto<List<ServiceDto>>.Ok((await Entities.Where(s => ids.Contains(s.Id)).OrderBy(s => s.Name).ToListAsync()).Select(MapToDto).ToList());

    public async Task<ResultDto<List<Guid>>> GetParentServiceIdsAsync(Guid[] childServiceIds) =>
        ResultDto<List<Guid>>.Ok(await ProfileItems.Where(i => childServiceIds.Contains(i.ServiceId)).Select(i => i.ProfileId).Distinct().ToListAsync());

    /// <summary>
    /// The filter matches as a LIKE substring of Code or Name. An empty filter or a null IsProfile
    /// drops that condition.
    /// </summary>
    protected override IQueryable<Service> ApplyFilter(IQueryable<Service> query, ServiceGetListDto input) =>
        query.Where(s => (string.IsNullOrEmpty(input.Filter) || EF.Functions.Like(s.Code, "%" + input.Filter + "%") || EF.Functions.Like(s.Name, "%" + input.Filter + "%")) &&
                         (input.IsProfile == null || s.IsProfile == input.IsProfile));

    /// <summary>
    /// Runs a synchronous query for each entity it maps, so list results cost one extra query per
    /// row.
    /// </summary>
    protected override ServiceDto MapToDto(Service entity)
    {
        var dto = base.MapToDto(entity);
        dto.ChildServiceIds = ProfileItems.Where(i => i.ProfileId == entity.Id).Select(i => i.ServiceId).ToList();
        return dto;
    }

    /// <summary>
    /// The Id comparison lets an update keep its own code. Saving code CBC fails only if a
    /// different row already uses CBC.
    /// </summary>
    protected override async Task<ResultDto<ServiceDto>> SaveAsync(Service entity, bool isNew)
    {
        if (string.IsNullOrWhiteSpace(entity.Code))
        {
            return ResultDto<ServiceDto>.Fail("Code is required");
        }

        if (await Entities.AnyAsync(s => s.Code == entity.Code && s.Id != entity.Id))
        {
            return ResultDto<ServiceDto>.Fail("Service code " + entity.Code + " is already used");
        }

        return await base.SaveAsync(entity, isNew);
    }

    /// <summary>
    /// Reads result.Data.Id, so it must only get a successful result. Old rows are removed and new
    /// ones added before one save, and Distinct turns [X, X, Y] into two rows. The ids are then
    /// read back from the set into the DTO.
    /// </summary>
    private async Task<ResultDto<ServiceDto>> ReplaceChildrenAsync(ResultDto<ServiceDto> result, List<Guid> childServiceIds)
    {
        var profileId = result.Data.Id;
        ProfileItems.RemoveRange(ProfileItems.Where(i => i.ProfileId == profileId));
        ProfileItems.AddRange((childServiceIds ?? new List<Guid>()).Distinct().Select(id => new ServiceProfileItem { ProfileId = profileId, ServiceId = id }));
        await DbContext.SaveChangesAsync();
        result.Data.ChildServiceIds = ProfileItems.Where(i => i.ProfileId == profileId).Select(i => i.ServiceId).ToList();
        return result;
    }

    /// <summary>
    /// Matches term against Code or Name and shows "Code - Name" options ordered by name. An empty
    /// term matches every service, and notProfileOnly drops profiles.
    /// </summary>
    private async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCodeAndNameAutoCompleteAsync(string term, bool notProfileOnly) =>
        ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>.Ok(await AutoComplete.ToPageAsync(
            Entities.Where(s => (string.IsNullOrEmpty(term) || EF.Functions.Like(s.Code, "%" + term + "%") || EF.Functions.Like(s.Name, "%" + term + "%")) && !(notProfileOnly && s.IsProfile))
                .OrderBy(s => s.Name),
            s => new SelectTwoDto<Guid> { Id = s.Id, Text = s.Code + " - " + s.Name }));
}
