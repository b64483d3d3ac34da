/*
 * Manages branches on the shared CRUD base together with four link tables per branch (HIS
 * locations, testing units, users and coverage plans), each reached as its own DbSet of the same
 * context. Creating a branch also writes its user list and, unless the caller is a migrator,
 * pushes the branch to the external Glab service. A failed HTTP call there is swallowed so the
 * local save stands, and SyncMissingBranchesToGlabAsync later creates any branch whose code Glab
 * lacks. HIS location and testing unit links go through shared helpers that reject duplicate
 * links, require the parent branch to exist and return the parent BranchDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Branch.TestingUnit;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Glab;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using gardenor.lims.Utility.Utility;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel.Branch;

public class Branch : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }
    public bool IsDefault { get; set; }
    /// <summary>
    /// New branches start active unless something sets this to false.
    /// </summary>
    public bool IsActive { get; set; } = true;
}

/// <summary>
/// Id is the link row's own key, used by the update method. HISLocationId is the external id,
/// matched together with BranchId by get and remove.
/// </summary>
public class BranchHISLocation
{
    public long Id { get; set; }
    public Guid BranchId { get; set; }
    public long HISLocationId { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// Same keying as the HIS location link: Id for updates, and the BranchId plus TestingUnitId pair
/// for get and remove.
/// </summary>
public class BranchTestingUnit
{
    public long Id { get; set; }
    public Guid BranchId { get; set; }
    public long TestingUnitId { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// UserName is copied from the input when the list is replaced; this service never refreshes it
/// from elsewhere.
/// </summary>
public class BranchUser
{
    public long Id { get; set; }
    public Guid BranchId { get; set; }
    public Guid UserId { get; set; }
    public string UserName { get; set; }
}

public class BranchCoveragePlan
{
    public long Id { get; set; }
    public Guid BranchId { get; set; }
    public Guid CoveragePlanId { get; set; }
}

public class BranchAppService : CrudOperationAppService<Branch, BranchDto, CreateBranchDto, UpdateBranchDto, BranchGetListDto>, IBranchAppService
{
    private readonly GlabClient _glabClient;

    public BranchAppService(adminpanelDbContext dbContext, GlabClient glabClient) : base(dbContext)
    {
        _glabClient = glabClient;
    }

    /// <summary>
    /// Every link table comes from the same context, so its changes commit in whichever
    /// SaveChangesAsync runs next.
    /// </summary>
    private DbSet<BranchHISLocation> HISLocations => DbContext.Set<BranchHISLocation>();
    private DbSet<BranchTestingUnit> TestingUnits => DbContext.Set<BranchTestingUnit>();
    private DbSet<BranchUser> Users => DbContext.Set<BranchUser>();
    private DbSet<BranchCoveragePlan> CoveragePlanLinks => DbContext.Set<BranchCoveragePlan>();

    /// <summary>
    /// Users and the Glab push run only when the base create succeeded. The branch row is committed
    /// by the base before the users are written in a second save.
    /// </summary>
    public async Task<ResultDto<BranchDto>> CreateAsync(CreateBranchDto input, bool isMigrator = false)
    {
        var result = await base.CreateAsync(input);
        if (result.Success)
        {
            await ReplaceUsersAsync(result.Data.Id, input.Users);
            if (!isMigrator)
            {
                // The Glab outcome is discarded, so a Glab failure never turns a successful create
                // into a failed result.
                await TryCreateInGlabAsync(result.Data, default);
            }
        }

        return result;
    }

    /// <summary>
    /// Replaces the user list after a successful update. Null or empty Users removes every existing
    /// user link for the branch.
    /// </summary>
    public override async Task<ResultDto<BranchDto>> UpdateAsync(Guid id, UpdateBranchDto input)
    {
        var result = await base.UpdateAsync(id, input);
        if (result.Success)
        {
            await ReplaceUsersAsync(id, input.Users);
        }

        return result;
    }

    public async Task<ResultDto<bool>> IsDefaultBranchAsync(Guid branchId)
    {
        var branch = await Entities.FindAsync(branchId);
        // A missing branch gives a failure result rather than false.
        return branch == null ? ResultDto<bool>.Fail(NotFoundMessage) : ResultDto<bool>.Ok(branch.IsDefault);
    }

    public Task DeactivateBranchAsync(Guid id) => SetActiveAsync(id, false);

    public Task ActivateBranchAsync(Guid id) => SetActiveAsync(id, true);

    /// <summary>
    /// Matches branches to Glab by Code and includes inactive ones. For example, if Glab holds
    /// codes A and B and the local branches are A, C and D, and D's call fails, the summary is
    /// Total 3, AlreadyInGlab 1, Created 1 and Failed 1. Exceptions other than HttpRequestException
    /// stop the loop and propagate.
    /// </summary>
    public async Task<ResultDto<BranchSyncSummaryDto>> SyncMissingBranchesToGlabAsync(CancellationToken cancellationToken = default)
    {
        // The default string comparer makes the code match exact and case-sensitive.
        var glabCodes = (await _glabClient.GetBranchesAsync(cancellationToken)).Select(b => b.Code).ToHashSet();
        // Rows are only read and mapped, so tracking is switched off.
        var branches = await Entities.AsNoTracking().OrderBy(b => b.Name).ToListAsync(cancellationToken);
        var summary = new BranchSyncSummaryDto { TotalCount = branches.Count };
        foreach (var branch in branches)
        {
            if (glabCodes.Contains(branch.Code))
            {
                summary.AlreadyInGlabCount++;
            }
            else if (await TryCreateInGlabAsync(MapToDto(branch), cancellationToken))
            {
                summary.CreatedCount++;
            }
            else
            {
                summary.FailedCount++;
            }
        }

        return ResultDto<BranchSyncSummaryDto>.Ok(summary);
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetBranchNamesForAutoCompleteAsync(string term) => GetAutoCompleteAsync(term);

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchesSelectTwoListAsync() => ToSelectTwoListAsync();

    public async Task<ResultDto<PagedResultDto<BranchHISLocationDto>>> GetBranchHISLocationsListAsync(GetBranchHISLocationsListDto input) =>
        ResultDto<PagedResultDto<BranchHISLocationDto>>.Ok(await Paging.ToPagedResultAsync(
            HISLocations.Where(l => l.BranchId == input.BranchId), input, "Name", l => ObjectMapper.Map(l, new BranchHISLocationDto())));

    /// <summary>
    /// Looks up by branch id plus external HISLocationId, not by the link's own Id.
    /// </summary>
    public async Task<ResultDto<BranchHISLocationDto>> GetBranchHISLocationAsync(Guid branchId, long HISLocationId) =>
        ToChildResult<BranchHISLocationDto>(await HISLocations.FirstOrDefaultAsync(l => l.BranchId == branchId && l.HISLocationId == HISLocationId), "HIS location was not found");

    public Task<ResultDto<BranchDto>> CreateBranchHISLocationAsync(CreateUpdateBranchHISLocationsDto input) =>
        SaveHISLocationAsync(new BranchHISLocation(), input);

    /// <summary>
    /// Found by the link's own Id. The input's BranchId and HISLocationId are then copied over it,
    /// so an update can move the link to another branch or location.
    /// </summary>
    public async Task<ResultDto<BranchDto>> UpdateBranchHISLocationAsync(long id, CreateUpdateBranchHISLocationsDto input)
    {
        var location = await HISLocations.FindAsync(id);
        return location == null ? ResultDto<BranchDto>.Fail("HIS location was not found") : await SaveHISLocationAsync(location, input);
    }

    /// <summary>
    /// After removal, returns the refreshed parent branch through the base GetAsync.
    /// </summary>
    public async Task<ResultDto<BranchDto>> RemoveBranchHISLocationAsync(Guid branchId, long HISLocationId) =>
        await RemoveChildAsync(await HISLocations.FirstOrDefaultAsync(l => l.BranchId == branchId && l.HISLocationId == HISLocationId), branchId, "HIS location was not found");

    public async Task<ResultDto<List<BranchUserDto>>> GetBranchUsersAsync(Guid branchId) =>
        ResultDto<List<BranchUserDto>>.Ok(await Users.Where(u => u.BranchId == branchId).OrderBy(u => u.UserName)
            .Select(u => new BranchUserDto { UserId = u.UserId, UserName = u.UserName }).ToListAsync());

    /// <summary>
    /// Lists every coverage plan that matches the name filter and flags the ones linked to this
    /// branch. The flag comes from a correlated Any over the link table. The projection stays a
    /// query, so Paging runs it in the database and the map step passes each DTO through unchanged.
    /// </summary>
    public async Task<ResultDto<PagedResultDto<BranchCoveragePlanSelectionDto>>> GetBranchCoveragePlanSelectionListAsync(BranchCoveragePlanGetListDto input)
    {
        var plans = DbContext.Set<CoveragePlan.CoveragePlan>()
            .Where(p => string.IsNullOrEmpty(input.Filter) || EF.Functions.Like(p.Name, "%" + input.Filter + "%"))
            .Select(p => new BranchCoveragePlanSelectionDto
            {
                CoveragePlanId = p.Id,
                Name = p.Name,
                ProviderName = p.ProviderName,
                IsSelected = CoveragePlanLinks.Any(l => l.BranchId == input.BranchId && l.CoveragePlanId == p.Id)
            });
        return ResultDto<PagedResultDto<BranchCoveragePlanSelectionDto>>.Ok(await Paging.ToPagedResultAsync(plans, input, "Name", p => p));
    }

    public async Task<ResultDto<List<BranchLinkedCoveragePlanDto>>> GetBranchCoveragePlansAsync(Guid branchId) =>
        ResultDto<List<BranchLinkedCoveragePlanDto>>.Ok(await LinkedPlans(branchId).OrderBy(p => p.Name)
            .Select(p => new BranchLinkedCoveragePlanDto { CoveragePlanId = p.Id, Name = p.Name, ProviderId = p.ProviderId, ProviderName = p.ProviderName })
            .ToListAsync());

    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchCoveragePlansSelectTwoListByProviderIdAsync(Guid branchId, Guid providerId) =>
        ResultDto<List<SelectTwoDto<Guid>>>.Ok(await LinkedPlans(branchId).Where(p => p.ProviderId == providerId).OrderBy(p => p.Name)
            .Select(p => new SelectTwoDto<Guid> { Id = p.Id, Text = p.Name }).ToListAsync());

    /// <summary>
    /// Distinct on the id and name pair, so a provider with several linked plans appears once.
    /// </summary>
    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchInsuranceProvidersSelectTwoListAsync(Guid branchId) =>
        ResultDto<List<SelectTwoDto<Guid>>>.Ok(await LinkedPlans(branchId).Select(p => new { p.ProviderId, p.ProviderName }).Distinct()
            .OrderBy(p => p.ProviderName).Select(p => new SelectTwoDto<Guid> { Id = p.ProviderId, Text = p.ProviderName }).ToListAsync());

    /// <summary>
    /// Treats CoveragePlanIds as the complete desired set. All existing links for the branch are
    /// deleted and the given ids are inserted, in one SaveChangesAsync. An empty list unlinks every
    /// plan. For example, ids [p1, p1, p2] leave exactly two link rows.
    /// </summary>
    public async Task<ResultDto<BranchDto>> UpdateBranchCoveragePlansAsync(UpdateBranchCoveragePlansDto input)
    {
        var branch = await Entities.FindAsync(input.BranchId);
        if (branch == null)
        {
            return ResultDto<BranchDto>.Fail(NotFoundMessage);
        }

        CoveragePlanLinks.RemoveRange(CoveragePlanLinks.Where(l => l.BranchId == input.BranchId));
        // Distinct prevents duplicate link rows when an id is repeated. The ids are not checked
        // against the coverage plan table here.
        CoveragePlanLinks.AddRange(input.CoveragePlanIds.Distinct().Select(id => new BranchCoveragePlan { BranchId = input.BranchId, CoveragePlanId = id }));
        await DbContext.SaveChangesAsync();
        return ResultDto<BranchDto>.Ok(MapToDto(branch));
    }

    public async Task<ResultDto<PagedResultDto<BranchTestingUnitDto>>> GetBranchTestingUnitListAsync(BranchTestingUnitGetListDto input) =>
        ResultDto<PagedResultDto<BranchTestingUnitDto>>.Ok(await Paging.ToPagedResultAsync(
            TestingUnits.Where(u => u.BranchId == input.BranchId), input, "Name", u => ObjectMapper.Map(u, new BranchTestingUnitDto())));

    public async Task<ResultDto<BranchTestingUnitDto>> GetBranchTestingUnitAsync(Guid branchId, long testingUnitId) =>
        ToChildResult<BranchTestingUnitDto>(await TestingUnits.FirstOrDefaultAsync(u => u.BranchId == branchId && u.TestingUnitId == testingUnitId), "Testing unit was not found");

    public Task<ResultDto<BranchDto>> CreateBranchTestingUnitAsync(CreateUpdateBranchTestingUnitDto input) =>
        SaveTestingUnitAsync(new BranchTestingUnit(), input);

    public async Task<ResultDto<BranchDto>> UpdateBranchTestingUnitAsync(long id, CreateUpdateBranchTestingUnitDto input)
    {
        var unit = await TestingUnits.FindAsync(id);
        return unit == null ? ResultDto<BranchDto>.Fail("Testing unit was not found") : await SaveTestingUnitAsync(unit, input);
    }

    public async Task<ResultDto<BranchDto>> RemoveBranchTestingUnitAsync(Guid branchId, long testingUnitId) =>
        await RemoveChildAsync(await TestingUnits.FirstOrDefaultAsync(u => u.BranchId == branchId && u.TestingUnitId == testingUnitId), branchId, "Testing unit was not found");

    /// <summary>
    /// Kept as a query so callers can add provider filters, ordering and projections that run in
    /// the database.
    /// </summary>
    private IQueryable<CoveragePlan.CoveragePlan> LinkedPlans(Guid branchId) =>
        DbContext.Set<CoveragePlan.CoveragePlan>().Where(p => CoveragePlanLinks.Any(l => l.BranchId == branchId && l.CoveragePlanId == p.Id));

    /// <summary>
    /// Deletes all of the branch's user links and inserts the given ones in one save. Null is
    /// treated as an empty list. Repeated users are not deduplicated, unlike coverage plan ids.
    /// </summary>
    private async Task ReplaceUsersAsync(Guid branchId, List<BranchUserDto> users)
    {
        Users.RemoveRange(Users.Where(u => u.BranchId == branchId));
        Users.AddRange((users ?? new List<BranchUserDto>()).Select(u => new BranchUser { BranchId = branchId, UserId = u.UserId, UserName = u.UserName }));
        await DbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Changes only IsActive; the Glab copy is not touched.
    /// </summary>
    private async Task SetActiveAsync(Guid id, bool isActive)
    {
        (await FindOrThrowAsync(id)).IsActive = isActive;
        await DbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Only HttpRequestException counts as a failure that returns false. Cancellation and other
    /// exceptions propagate to the caller.
    /// </summary>
    private async Task<bool> TryCreateInGlabAsync(BranchDto branch, CancellationToken cancellationToken)
    {
        try
        {
            await _glabClient.CreateBranchAsync(new GlabBranch { Code = branch.Code, Name = branch.Name }, cancellationToken);
            return true;
        }
        catch (HttpRequestException)
        {
            // The branch stays saved; SyncMissingBranchesToGlab creates it in Glab later.
            return false;
        }
    }

    /// <summary>
    /// Rejects a second link of the same HIS location to the same branch. A new row still has the
    /// default Id 0, so excluding its own Id only matters on update.
    /// </summary>
    private async Task<ResultDto<BranchDto>> SaveHISLocationAsync(BranchHISLocation location, CreateUpdateBranchHISLocationsDto input)
    {
        if (await HISLocations.AnyAsync(l => l.BranchId == input.BranchId && l.HISLocationId == input.HISLocationId && l.Id != location.Id))
        {
            return ResultDto<BranchDto>.Fail("This HIS location is already linked to the branch");
        }

        // The mapper copies the input onto the given entity and returns it. That entity is then
        // added or saved by SaveChildAsync.
        return await SaveChildAsync(ObjectMapper.Map(input, location), input.BranchId);
    }

    /// <summary>
    /// Same duplicate rule as HIS locations, applied to testing units.
    /// </summary>
    private async Task<ResultDto<BranchDto>> SaveTestingUnitAsync(BranchTestingUnit unit, CreateUpdateBranchTestingUnitDto input)
    {
        if (await TestingUnits.AnyAsync(u => u.BranchId == input.BranchId && u.TestingUnitId == input.TestingUnitId && u.Id != unit.Id))
        {
            return ResultDto<BranchDto>.Fail("This testing unit is already linked to the branch");
        }

        return await SaveChildAsync(ObjectMapper.Map(input, unit), input.BranchId);
    }

    /// <summary>
    /// Maps a found child into a fresh DTO, or returns the given not-found message when the child
    /// is null.
    /// </summary>
    private static ResultDto<TDto> ToChildResult<TDto>(object child, string missing) where TDto : new() =>
        child == null ? ResultDto<TDto>.Fail(missing) : ResultDto<TDto>.Ok(ObjectMapper.Map(child, new TDto()));

    private async Task<ResultDto<BranchDto>> RemoveChildAsync(object child, Guid branchId, string missing)
    {
        if (child == null)
        {
            return ResultDto<BranchDto>.Fail(missing);
        }

        DbContext.Remove(child);
        await DbContext.SaveChangesAsync();
        // Returns the parent branch as read by the base, not the removed child.
        return await GetAsync(branchId);
    }

    /// <summary>
    /// Fails if the parent branch is missing. Otherwise it adds the child only when it is new
    /// (detached), because children loaded by FindAsync are already tracked, and then returns the
    /// parent branch DTO.
    /// </summary>
    private async Task<ResultDto<BranchDto>> SaveChildAsync(object child, Guid branchId)
    {
        var branch = await Entities.FindAsync(branchId);
        if (branch == null)
        {
            return ResultDto<BranchDto>.Fail(NotFoundMessage);
        }

        if (DbContext.Entry(child).State == EntityState.Detached)
        {
            DbContext.Add(child);
        }

        await DbContext.SaveChangesAsync();
        return ResultDto<BranchDto>.Ok(MapToDto(branch));
    }
}
