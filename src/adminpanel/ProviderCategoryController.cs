/*
 * Serves provider categories under api/adminpanel/ProviderCategory. The class implements the
 * category application-service interface and forwards each action unchanged to the instance
 * injected in the constructor. The class-level Authorize requires an authenticated caller, and
 * each named policy on an action must also pass. Which category counts as the default, how lists
 * are paged and how autocomplete matches are all decided in the service. This class adds only
 * routes and authorization.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.ProviderCategory;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/ProviderCategory")]
[ApiVersion("1.0")]
public class ProviderCategoryController : adminpanelController, IProviderCategoryAppService
{

    /// <summary>
    /// Assigned only in the constructor and read by every action.
    /// </summary>
    private IProviderCategoryAppService ProviderCategoryAppService;

    public ProviderCategoryController(IProviderCategoryAppService providerCategoryAppService)
    {
        ProviderCategoryAppService = providerCategoryAppService;
    }

    [Authorize("Adminpanel.ProviderCategory.Create")]
    [HttpPost]
    public async Task<ResultDto<ProviderCategoryDto>> CreateAsync(CreateUpdateProviderCategoryDto input)
    {
        return await ProviderCategoryAppService.CreateAsync(input);
    }

    /// <summary>
    /// Returns a bare Task, so success yields no body. The id is not in the route template and is
    /// bound from elsewhere in the request.
    /// </summary>
    [Authorize("Adminpanel.ProviderCategory.Delete")]
    [HttpDelete]
    public async Task DeleteAsync(Guid id)
    {
        await ProviderCategoryAppService.DeleteAsync(id);
    }

    [Authorize("Adminpanel.ProviderCategory")]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<ProviderCategoryDto>> GetAsync(Guid id)
    {
        return await ProviderCategoryAppService.GetAsync(id);
    }

    /// <summary>
    /// Takes no input. The service's task is returned directly rather than awaited.
    /// </summary>
    [Authorize("Adminpanel.ProviderCategory")]
    [HttpGet("GetDefaultProviderCategory")]
    public Task<ResultDto<ProviderCategoryDto>> GetDefaultProviderCategoryAsync() => ProviderCategoryAppService.GetDefaultProviderCategoryAsync();

    [Authorize("Adminpanel.ProviderCategory")]
    [HttpGet("GetList")]
    public async Task<ResultDto<PagedResultDto<ProviderCategoryDto>>> GetListAsync(ProviderCategoryGetListDto input)
    {
        return await ProviderCategoryAppService.GetListAsync(input);
    }

    /// <summary>
    /// The route text GetProviderCategorysSelectTwoList is spelled differently from the method
    /// name, so clients must call the route exactly as written. Only authentication is required.
    /// </summary>
    [Authorize]
    [HttpGet("GetProviderCategorysSelectTwoList")]
    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetProviderCategoriesSelectTwoListAsync()
    {
        return await ProviderCategoryAppService.GetProviderCategoriesSelectTwoListAsync();
    }

    [Authorize("Adminpanel.ProviderCategory")]
    [HttpGet("GetProviderCategoryForUpdate")]
    public async Task<ResultDto<CreateUpdateProviderCategoryDto>> GetProviderCategoryForUpdateAsync(Guid id)
    {
        return await ProviderCategoryAppService.GetProviderCategoryForUpdateAsync(id);
    }

    /// <summary>
    /// Unlike the autocomplete endpoints in the other controllers, this one requires the
    /// ProviderCategory read policy and not just a signed-in caller.
    /// </summary>
    [Authorize("Adminpanel.ProviderCategory")]
    [HttpGet("GetProviderCategoryNamesForAutoComplete")]
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetProviderCategoryNamesForAutoCompleteAsync(string term)
    {
        return await ProviderCategoryAppService.GetProviderCategoryNamesForAutoCompleteAsync(term);
    }

    /// <summary>
    /// A plain PUT with no route template, so id comes from outside the path while input carries
    /// the new values.
    /// </summary>
    [Authorize("Adminpanel.ProviderCategory.Update")]
    [HttpPut]
    public async Task<ResultDto<ProviderCategoryDto>> UpdateAsync(Guid id, CreateUpdateProviderCategoryDto input)
    {
        return await ProviderCategoryAppService.UpdateAsync(id, input);
    }
}
