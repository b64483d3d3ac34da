/*
 * Serves additional-info types under api/adminpanel/AdditionalInfoType and passes each call
 * straight through to IAdditionalInfoTypeAppService. The class-level Authorize requires an
 * authenticated caller for every action, and create and update also name the permission policy
 * they need. The two list reads can be narrowed by an entity type string, which is forwarded to
 * the service as given.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Asp.Versioning;
using gardenor.lims.adminpanel.AdditionalInfoType;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/AdditionalInfoType")]
[ApiVersion("1.0")]
public class AdditionalInfoTypeController : adminpanelController, IAdditionalInfoTypeAppService
{
    private IAdditionalInfoTypeAppService AdditionalInfoTypeAppService;
    public AdditionalInfoTypeController(IAdditionalInfoTypeAppService additionalInfoTypeAppService)
    {
        AdditionalInfoTypeAppService = additionalInfoTypeAppService;
    }

    [Authorize]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<AdditionalInfoTypeDto>> GetAsync(Guid id)
    {
        return await AdditionalInfoTypeAppService.GetAsync(id);
    }

    [Authorize]
    [HttpGet("GetList")]
    public async Task<ResultDto<PagedResultDto<AdditionalInfoTypeDto>>> GetListAsync(AdditionalInfoTypeGetListDto input)
    {
        return await AdditionalInfoTypeAppService.GetListAsync(input);
    }

    /// <summary>
    /// The entityType argument comes from the query string, as in ?entityType=X, and is passed on
    /// untouched; this action returns select-list items, while the next one returns full DTOs for
    /// the same filter.
    /// </summary>
    [Authorize]
    [HttpGet("GetAdditionalInfoTypesSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetAdditionalInfoTypesSelectTwoListAsync(string entityType)
    {
        // Returns the service task directly instead of awaiting it, and callers get the same
        // result either way.
        return AdditionalInfoTypeAppService.GetAdditionalInfoTypesSelectTwoListAsync(entityType);
    }   
    
    [Authorize]
    [HttpGet("GetAdditionalInfoTypesListAsync")]
    public Task<ResultDto<List<AdditionalInfoTypeDto>>> GetAdditionalInfoTypesListAsync(string entityType)
    {
        return AdditionalInfoTypeAppService.GetAdditionalInfoTypesListAsync(entityType);
    }

    [Authorize("Adminpanel.AdditionalInfoType.Create")]
    [HttpPost]
    public async Task<ResultDto<AdditionalInfoTypeDto>> CreateAsync(CreateAdditionalInfoTypeDto input)
    {
        return await AdditionalInfoTypeAppService.CreateAsync(input);
    }

    /// <summary>
    /// The id comes from the route and the changes come from the request body; both are handed to
    /// the service together.
    /// </summary>
    [Authorize("Adminpanel.AdditionalInfoType.Update")]
    [HttpPut("{id:Guid}")]
    public async Task<ResultDto<AdditionalInfoTypeDto>> UpdateAsync(Guid id, UpdateAdditionalInfoTypeDto input)
    {
        return await AdditionalInfoTypeAppService.UpdateAsync(id, input);
    }
}
