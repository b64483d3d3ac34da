/*
 * Exposes branch administration over HTTP under api/adminpanel/Branch. It implements
 * IBranchAppService itself and forwards every call unchanged to the injected service, returning
 * whatever that service returns. The class-level [Authorize] requires a signed-in caller for every
 * action, and most actions add a named policy on top, so a request must satisfy both. Besides core
 * branch create, read, update and activation, the same forwarding covers HIS location links,
 * coverage plan links, testing units, branch users and select-list lookups. The only state kept is
 * the injected service reference.
 */
using Asp.Versioning;
using gardenor.lims.adminpanel.Branch;
using gardenor.lims.adminpanel.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp;

namespace gardenor.lims.adminpanel;


/// <summary>
/// Because the controller implements the service interface, any member added to IBranchAppService
/// must also be added here as a forwarding action, or the class will not compile.
/// </summary>
[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/Branch")]
[ApiVersion("1.0")]
public class BranchController : adminpanelController, IBranchAppService
{
    /// <summary>
    /// Set once in the constructor and used by every action. The controller adds no logic of its
    /// own, so validation, mapping and the ResultDto wrapping all happen behind this reference.
    /// </summary>
    private IBranchAppService BranchAppService;

    public BranchController(IBranchAppService branchAppService)
    {
        BranchAppService = branchAppService;
    }


    /// <summary>
    /// The {id:Guid} route constraint means a segment that is not a Guid does not match this
    /// action, so such requests never reach the service.
    /// </summary>
    [Authorize("Adminpanel.Branch")]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<BranchDto>> GetAsync(Guid id)
    {
        return await BranchAppService.GetAsync(id);
    }


    [Authorize("Adminpanel.Branch")]
    [HttpGet("GetList")]
    public async Task<ResultDto<Volo.Abp.Application.Dtos.PagedResultDto<BranchDto>>> GetListAsync(BranchGetListDto input)
    {
        return await BranchAppService.GetListAsync(input);
    }


    /// <summary>
    /// isMigrator defaults to false when the request omits it and is passed straight through, so
    /// any difference in how migration callers are created lives in the service.
    /// </summary>
    [Authorize("Adminpanel.Branch.Create")]
    [HttpPost]
    public async Task<ResultDto<BranchDto>> CreateAsync(CreateBranchDto input, bool isMigrator = false)
    {
        return await BranchAppService.CreateAsync(input, isMigrator);
    }


    [Authorize("Adminpanel.Branch.Update")]
    [HttpPut("{id:Guid}")]
    public async Task<ResultDto<BranchDto>> UpdateAsync(Guid id, UpdateBranchDto input)
    {
        return await BranchAppService.UpdateAsync(id, input);
    }


    [Authorize("Adminpanel.Branch")]
    [HttpGet("IsDefaultBranchAsync")]
    public async Task<ResultDto<bool>> IsDefaultBranchAsync(Guid branchId)
    {
        return await BranchAppService.IsDefaultBranchAsync(branchId);
    }


    /// <summary>
    /// Deactivation returns a bare Task, so success carries no ResultDto payload and failures
    /// surface only as exceptions from the service.
    /// </summary>
    [Authorize("Adminpanel.Branch.Deactivate")]
    [HttpPut("DeactivateBranch")]
    public async Task DeactivateBranchAsync(Guid id)
    {
        await BranchAppService.DeactivateBranchAsync(id);
    }


    /// <summary>
    /// Activation is guarded by the same Adminpanel.Branch.Deactivate policy as the action above,
    /// so one permission controls both directions.
    /// </summary>
    [Authorize("Adminpanel.Branch.Deactivate")]
    [HttpPut("ActivateBranch")]
    public async Task ActivateBranchAsync(Guid id)
    {
        await BranchAppService.ActivateBranchAsync(id);
    }


    /// <summary>
    /// Only the class-level authentication applies here, with no named policy. ASP.NET Core binds
    /// the CancellationToken to the request's abort signal, so a client disconnect can stop the
    /// sync if the service observes the token.
    /// </summary>
    [Authorize]
    [HttpGet("SyncMissingBranchesToGlab")]
    public async Task<ResultDto<BranchSyncSummaryDto>> SyncMissingBranchesToGlabAsync(CancellationToken cancellationToken = default)
    {
        return await BranchAppService.SyncMissingBranchesToGlabAsync(cancellationToken);
    }


    [Authorize]
    [HttpGet("GetBranchNamesForAutoComplete")]
    public async Task<ResultDto<PagedResultToSelectTwo.PagedResultSelectDto<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetBranchNamesForAutoCompleteAsync(string term)
    {
        return await BranchAppService.GetBranchNamesForAutoCompleteAsync(term);
    }


    [Authorize]
    [HttpGet("GetBranchesSelectTwoList")]
    public async Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetBranchesSelectTwoListAsync()
    {
        return await BranchAppService.GetBranchesSelectTwoListAsync();
    }


    /// <summary>
    /// HIS location actions identify a link by the Guid branch id together with a long
    /// HISLocationId, and they use their own Adminpanel.HISLocation policies rather than the branch
    /// ones.
    /// </summary>
    [Authorize("Adminpanel.HISLocation")]
    [HttpGet("GetBranchHISLocationsList")]
    public async Task<ResultDto<Volo.Abp.Application.Dtos.PagedResultDto<BranchHISLocationDto>>> GetBranchHISLocationsListAsync(GetBranchHISLocationsListDto input)
    {
        return await BranchAppService.GetBranchHISLocationsListAsync(input);
    }


    [Authorize("Adminpanel.HISLocation")]
    [HttpGet("GetBranchHISLocation")]
    public async Task<ResultDto<BranchHISLocationDto>> GetBranchHISLocationAsync(Guid branchId, long HISLocationId)
    {
        return await BranchAppService.GetBranchHISLocationAsync(branchId, HISLocationId);
    }


    /// <summary>
    /// Create, update and remove of a HIS location are all mapped to PUT, and each returns the
    /// owning branch as a BranchDto rather than the location itself.
    /// </summary>
    [Authorize("Adminpanel.HISLocation.Create")]
    [HttpPut("CreateBranchHISLocation")]
    public async Task<ResultDto<BranchDto>> CreateBranchHISLocationAsync(CreateUpdateBranchHISLocationsDto input)
    {
        return await BranchAppService.CreateBranchHISLocationAsync(input);
    }


    [Authorize("Adminpanel.HISLocation.Update")]
    [HttpPut("UpdateBranchHISLocation")]
    public async Task<ResultDto<BranchDto>> UpdateBranchHISLocationAsync(long id, CreateUpdateBranchHISLocationsDto input)
    {
        return await BranchAppService.UpdateBranchHISLocationAsync(id, input);
    }


    [Authorize("Adminpanel.HISLocation.Delete")]
    [HttpPut("RemoveBranchHISLocation")]
    public async Task<ResultDto<BranchDto>> RemoveBranchHISLocationAsync(Guid branchId, long HISLocationId)
    {
        return await BranchAppService.RemoveBranchHISLocationAsync(branchId, HISLocationId);
    }


    /// <summary>
    /// Although it only reads users, this action is mapped to HttpPut, so clients must call it with
    /// PUT, and a GET to this route will not match.
    /// </summary>
    [Authorize("Adminpanel.Branch")]
    [HttpPut("GetBranchUsers")]
    public async Task<ResultDto<List<BranchUserDto>>> GetBranchUsersAsync(Guid branchId)
    {
        return await BranchAppService.GetBranchUsersAsync(branchId);
    }


    /// <summary>
    /// Listing the plans that can be linked and saving the links both require the LinkToPricePlans
    /// policy, while reading the current links below needs only Adminpanel.Branch.
    /// </summary>
    [Authorize("Adminpanel.Branch.LinkToPricePlans")]
    [HttpGet("GetBranchCoveragePlanSelectionList")]
    public async Task<ResultDto<Volo.Abp.Application.Dtos.PagedResultDto<BranchCoveragePlanSelectionDto>>> GetBranchCoveragePlanSelectionListAsync(BranchCoveragePlanGetListDto input)
    {
        return await BranchAppService.GetBranchCoveragePlanSelectionListAsync(input);
    }



    [Authorize("Adminpanel.Branch")]
    [HttpGet("GetBranchCoveragePlans")]
    public async Task<ResultDto<List<BranchLinkedCoveragePlanDto>>> GetBranchCoveragePlansAsync(Guid branchId)
    {
        return await BranchAppService.GetBranchCoveragePlansAsync(branchId);
    }


    [Authorize("Adminpanel.Branch")]
    [HttpGet("GetBranchCoveragePlansSelectTwoListByProviderId")]

    public async Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetBranchCoveragePlansSelectTwoListByProviderIdAsync(Guid branchId, Guid providerId)
    {
        return await BranchAppService.GetBranchCoveragePlansSelectTwoListByProviderIdAsync(branchId, providerId);
    }


    [Authorize("Adminpanel.Branch")]
    [HttpGet("GetBranchInsuranceProvidersSelectTwoList")]

    public async Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetBranchInsuranceProvidersSelectTwoListAsync(Guid branchId)
    {
        return await BranchAppService.GetBranchInsuranceProvidersSelectTwoListAsync(branchId);
    }


    [Authorize("Adminpanel.Branch.LinkToPricePlans")]
    [HttpPut("UpdateBranchCoveragePlans")]
    public async Task<ResultDto<BranchDto>> UpdateBranchCoveragePlansAsync(UpdateBranchCoveragePlansDto input)
    {
        return await BranchAppService.UpdateBranchCoveragePlansAsync(input);
    }


    /// <summary>
    /// Testing unit types come from the Branch.TestingUnit namespace. As with HIS locations, a unit
    /// is identified by the branch Guid plus a long testingUnitId, and the write actions are PUTs
    /// that return the branch.
    /// </summary>
    [Authorize("Adminpanel.TestingUnits")]
    [HttpGet("GetBranchTestingUnitList")]
    public async Task<ResultDto<Volo.Abp.Application.Dtos.PagedResultDto<Branch.TestingUnit.BranchTestingUnitDto>>> GetBranchTestingUnitListAsync(Branch.TestingUnit.BranchTestingUnitGetListDto input)
    {
        return await BranchAppService.GetBranchTestingUnitListAsync(input);
    }


    [Authorize("Adminpanel.TestingUnits")]
    [HttpGet("GetBranchTestingUnit")]
    public async Task<ResultDto<Branch.TestingUnit.BranchTestingUnitDto>> GetBranchTestingUnitAsync(Guid branchId, long testingUnitId)
    {
        return await BranchAppService.GetBranchTestingUnitAsync(branchId, testingUnitId);
    }


    [Authorize("Adminpanel.TestingUnits.Create")]
    [HttpPut("CreateBranchTestingUnit")]
    public async Task<ResultDto<BranchDto>> CreateBranchTestingUnitAsync(Branch.TestingUnit.CreateUpdateBranchTestingUnitDto input)
    {
        return await BranchAppService.CreateBranchTestingUnitAsync(input);
    }


    [Authorize("Adminpanel.TestingUnits.Update")]
    [HttpPut("UpdateBranchTestingUnit")]
    public async Task<ResultDto<BranchDto>> UpdateBranchTestingUnitAsync(long id, Branch.TestingUnit.CreateUpdateBranchTestingUnitDto input)
    {
        return await BranchAppService.UpdateBranchTestingUnitAsync(id, input);
    }


    [Authorize("Adminpanel.TestingUnits.Delete")]
    [HttpPut("RemoveBranchTestingUnit")]
    public async Task<ResultDto<BranchDto>> RemoveBranchTestingUnitAsync(Guid branchId, long testingUnitId)
    {
        return await BranchAppService.RemoveBranchTestingUnitAsync(branchId, testingUnitId);

    }
}
