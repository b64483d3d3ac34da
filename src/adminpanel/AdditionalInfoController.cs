/*
 * Exposes additional-info records over HTTP under api/adminpanel/AdditionalInfo by forwarding each
 * action to the injected IAdditionalInfoAppService and returning its result unchanged. The
 * controller implements that same interface, so any method added to the contract must also be
 * added here or the build fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Asp.Versioning;
using gardenor.lims.adminpanel.AdditionalInfo;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/AdditionalInfo")]
[ApiVersion("1.0")]
public class AdditionalInfoController : adminpanelController, IAdditionalInfoAppService
{
    /// <summary>
    /// Set only in the constructor, and every action delegates to it.
    /// </summary>
    private IAdditionalInfoAppService AdditionalInfoAppService;
    public AdditionalInfoController(IAdditionalInfoAppService additionalInfoAppService)
    {
        AdditionalInfoAppService = additionalInfoAppService;
    }

    /// <summary>
    /// The Guid route constraint means a segment such as abc does not match this route, so a
    /// request like that never reaches the action.
    /// </summary>
    [Authorize]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<AdditionalInfoDto>> GetAsync(Guid id)
    {
        return await AdditionalInfoAppService.GetAsync(id);
    }

    [Authorize]
    [HttpGet("GetList")]
    public async Task<ResultDto<PagedResultDto<AdditionalInfoDto>>> GetListAsync(AdditionalInfoGetListDto input)
    {
        return await AdditionalInfoAppService.GetListAsync(input);
    }

    [Authorize]
    [HttpGet("GetAdditionalInfoSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetAdditionalInfoSelectTwoListAsync()
    {
        return AdditionalInfoAppService.GetAdditionalInfoSelectTwoListAsync();
    }
    [Authorize]
    [HttpPost]
    public async Task<ResultDto<AdditionalInfoDto>> CreateAsync(CreateAdditionalInfoDto input)
    {
        return await AdditionalInfoAppService.CreateAsync(input);
    }
}
