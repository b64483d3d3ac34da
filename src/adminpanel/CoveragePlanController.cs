/*
 * Exposes coverage plan administration under api/adminpanel/CoveragePlan by implementing
 * ICoveragePlanAppService and forwarding every call unchanged to the injected service. Besides
 * lookup by id or name, paged lists, change logs and create, update and delete, it covers
 * activation, listing a plan's branches, select-list lookups by provider, and file export and
 * upload through ABP's IRemoteStreamContent. Every action needs an authenticated caller, and most
 * add a named Adminpanel.CoveragePlan policy.
 */
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/CoveragePlan")]
[ApiVersion("1.0")]
public class CoveragePlanController : adminpanelController, CoveragePlan.ICoveragePlanAppService
{
    /// <summary>
    /// Every action reads this reference, and the controller keeps no other state.
    /// </summary>
    private CoveragePlan.ICoveragePlanAppService CoveragePlanAppService;

    public CoveragePlanController(CoveragePlan.ICoveragePlanAppService coveragePlanAppService)
    {
        CoveragePlanAppService = coveragePlanAppService;
    }


    [Authorize("Adminpanel.CoveragePlan")]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<CoveragePlan.CoveragePlanDto>> GetAsync(Guid id)
    {
        return await CoveragePlanAppService.GetAsync(id);
    }


    [Authorize("Adminpanel.CoveragePlan")]
    [HttpGet("GetCoveragePlanByName")]
    public async Task<ResultDto<CoveragePlan.CoveragePlanDto>> GetCoveragePlanByNameAsync(string name)
    {
        return await CoveragePlanAppService.GetCoveragePlanByNameAsync(name);
    }


    [Authorize("Adminpanel.CoveragePlan")]
    [HttpGet("GetList")]
    public async Task<ResultDto<Volo.Abp.Application.Dtos.PagedResultDto<CoveragePlan.CoveragePlanDto>>> GetListAsync(CoveragePlan.CoveragePlanGetListDto input)
    {
        return await CoveragePlanAppService.GetListAsync(input);
    }


    /// <summary>
    /// Takes the same CoveragePlanGetListDto as GetList but calls a separate service method, so the
    /// two can return different results for the same input.
    /// </summary>
    [Authorize("Adminpanel.CoveragePlan")]
    [HttpGet("GetCoveragePlansListForLinkedRequirements")]
    public async Task<ResultDto<Volo.Abp.Application.Dtos.PagedResultDto<CoveragePlan.CoveragePlanDto>>> GetCoveragePlansListForLinkedRequirementsAsync(CoveragePlan.CoveragePlanGetListDto input)
    {
        return await CoveragePlanAppService.GetCoveragePlansListForLinkedRequirementsAsync(input);
    }


    [Authorize("Adminpanel.CoveragePlan")]
    [HttpGet("GetCoveragePlanLogList")]
    public async Task<ResultDto<Volo.Abp.Application.Dtos.PagedResultDto<CoveragePlan.CoveragePlanLogDto>>> GetCoveragePlanLogListAsync(CoveragePlan.CoveragePlanLogGetListDto input)
    {
        return await CoveragePlanAppService.GetCoveragePlanLogListAsync(input);
    }


    /// <summary>
    /// The two provider lookups need only authentication. The autocomplete variant also forwards
    /// the typed term along with the provider id.
    /// </summary>
    [Authorize]
    [HttpGet("GetCoveragePlansSelectTwoListByProviderId")]
    public async Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetCoveragePlansSelectTwoListByProviderIdAsync(Guid providerId)
    {
        return await CoveragePlanAppService.GetCoveragePlansSelectTwoListByProviderIdAsync(providerId);
    }


    [Authorize]
    [HttpGet("GetCoveragePlansSelectTwoListByProviderIdForAutoComplete")]
    public async Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetCoveragePlansSelectTwoListByProviderIdForAutoCompleteAsync(Guid providerId, string term)
    {
        return await CoveragePlanAppService.GetCoveragePlansSelectTwoListByProviderIdForAutoCompleteAsync(providerId,term);
    }

    [Authorize("Adminpanel.CoveragePlan.Create")]
    [HttpPost]
    public async Task<ResultDto<CoveragePlan.CoveragePlanDto>> CreateAsync(CoveragePlan.CreateCoveragePlanDto input)
    {
        return await CoveragePlanAppService.CreateAsync(input);
    }


    [Authorize("Adminpanel.CoveragePlan.Update")]
    [HttpPut("{id:Guid}")]
    public async Task<ResultDto<CoveragePlan.CoveragePlanDto>> UpdateAsync(Guid id, CoveragePlan.UpdateCoveragePlanDto input)
    {
        return await CoveragePlanAppService.UpdateAsync(id, input);
    }


    /// <summary>
    /// Here delete returns a ResultDto, unlike the city and country controllers, so callers get a
    /// result object back instead of an empty response.
    /// </summary>
    [Authorize("Adminpanel.CoveragePlan.Delete")]
    [HttpDelete("{id:Guid}")]
    public async Task<ResultDto> DeleteAsync(Guid id)
    {
        return await CoveragePlanAppService.DeleteAsync(id);
    }



    /// <summary>
    /// Bulk delete receives the ids as a list under the same Delete policy, and how an empty list
    /// is handled is left to the service.
    /// </summary>
    [Authorize("Adminpanel.CoveragePlan.Delete")]
    [HttpDelete("DeleteManyAsync")]
    public async Task<ResultDto> DeleteManyAsync(List<Guid> ids)
    {
        return await CoveragePlanAppService.DeleteManyAsync(ids);
    }


    [Authorize]
    [HttpGet("GetCoveragePlanNamesForAutoComplete")]
    public async Task<ResultDto<PagedResultToSelectTwo.PagedResultSelectDto<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetCoveragePlanNamesForAutoCompleteAsync(string term)
    {
        return await CoveragePlanAppService.GetCoveragePlanNamesForAutoCompleteAsync(term);
    }


    [Authorize("Adminpanel.CoveragePlan")]
    [HttpGet("GetCoveragePlanBranches")]
    public async Task<ResultDto<List<CoveragePlan.CoveragePlanBranchDto>>> GetCoveragePlanBranchesAsync(Guid coveragePlanId)
    {
        return await CoveragePlanAppService.GetCoveragePlanBranchesAsync(coveragePlanId);
    }


    /// <summary>
    /// Guarded by the Adminpanel.CoveragePlan.DeacticateCoveragePlan policy. The id and the
    /// isActive value are forwarded exactly as given.
    /// </summary>
    [Authorize("Adminpanel.CoveragePlan.DeacticateCoveragePlan")]
    [HttpPut("ToggleCoveragePlanActivation")]
    public async Task<ResultDto<CoveragePlan.CoveragePlanDto>> ToggleCoveragePlanActivationAsync(Guid id, bool isActive)
    {
        return await CoveragePlanAppService.ToggleCoveragePlanActivationAsync(id, isActive);
    }


    /// <summary>
    /// Although it is a GET, it requires the Update policy and returns the plan as an
    /// UpdateCoveragePlanDto rather than the CoveragePlanDto used by the read actions.
    /// </summary>
    [Authorize("Adminpanel.CoveragePlan.Update")]
    [HttpGet("GetForUpdate")]
    public async Task<ResultDto<CoveragePlan.UpdateCoveragePlanDto>> GetForUpdateAsync(Guid id)
    {
        return await CoveragePlanAppService.GetForUpdateAsync(id);
    }


    /// <summary>
    /// Returns IRemoteStreamContent, so the response body is the stream produced by the service
    /// rather than a JSON ResultDto.
    /// </summary>
    [Authorize("Adminpanel.CoveragePlan.ExportCoveragePlan")]
    [HttpGet("ExportCoveragePlan")]
    public async Task<IRemoteStreamContent> ExportCoveragePlanAsync(Guid id)
    {
        return await CoveragePlanAppService.ExportCoveragePlanAsync(id);
    }


    /// <summary>
    /// The uploaded file arrives as IRemoteStreamContent and is handed to the service without being
    /// read here, and the outcome comes back as a ResultDto.
    /// </summary>
    [Authorize("Adminpanel.CoveragePlan.UploadCoveragePlan")]
    [HttpPost("Upload")]
    public async Task<ResultDto> UploadAsync(IRemoteStreamContent excelSheet)
    {
        return await CoveragePlanAppService.UploadAsync(excelSheet);
    }
}
