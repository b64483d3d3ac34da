/*
 * Serves phlebotomist operations under api/adminpanel/Phlebotomist. The class implements the
 * phlebotomist application-service interface and forwards each action to the injected
 * implementation, returning its results unchanged. Unlike the sibling controllers, the class
 * carries no Authorize attribute. Access rules therefore come only from each action's own
 * attribute: permission policies on reads, creates and delete, and plain authentication on the
 * lookup lists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Phlebotomist;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel;

/// <summary>
/// With no class-level Authorize, every action added here has to declare its own attribute to get
/// any check from this controller.
/// </summary>
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/Phlebotomist")]
[ApiVersion("1.0")]
public class PhlebotomistController : adminpanelController, IPhlebotomistAppService
{
    private readonly IPhlebotomistAppService PhlebotomistAppService;

    public PhlebotomistController(IPhlebotomistAppService phlebotomistAppService)
    {
        PhlebotomistAppService = phlebotomistAppService;
    }

    [Authorize("Adminpanel.Phlebotomist")]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<PhlebotomistDto>> GetAsync(Guid id)
    {
        return await PhlebotomistAppService.GetAsync(id);
    }

    [Authorize("Adminpanel.Phlebotomist")]
    [HttpGet("GetList")]
    public async Task<ResultDto<PagedResultDto<PhlebotomistDto>>> GetListAsync(PhlebotomistGetListDto input)
    {
        return await PhlebotomistAppService.GetListAsync(input);
    }

    [Authorize("Adminpanel.Phlebotomist.Create")]
    [HttpPost]
    public async Task<ResultDto<PhlebotomistDto>> CreateAsync(CreatePhlebotomistDto input)
    {
        return await PhlebotomistAppService.CreateAsync(input);
    }

    /// <summary>
    /// Shares the create permission with CreateAsync. It returns a plain ResultDto rather than the
    /// created phlebotomists.
    /// </summary>
    [Authorize("Adminpanel.Phlebotomist.Create")]
    [HttpPost("CreateMany")]
    public async Task<ResultDto> CreateManyAsync(List<CreatePhlebotomistDto> input)
    {
        return await PhlebotomistAppService.CreateManyAsync(input);
    }

    /// <summary>
    /// Unlike the delete actions in the other controllers, id is a Guid route segment here. The
    /// action returns no body.
    /// </summary>
    [Authorize("Adminpanel.Phlebotomist.Delete")]
    [HttpDelete("{id:Guid}")]
    public async Task DeleteAsync(Guid id)
    {
        await PhlebotomistAppService.DeleteAsync(id);
    }

    [Authorize]
    [HttpGet("GetPhlebotomistForAutoComplete")]
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPhlebotomistForAutoCompleteAsync(string term)
    {
        return await PhlebotomistAppService.GetPhlebotomistForAutoCompleteAsync(term);
    }

    [Authorize]
    [HttpGet("GetPhlebotomistSelectTwoList")]
    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetPhlebotomistSelectTwoListAsync()
    {
        return await PhlebotomistAppService.GetPhlebotomistSelectTwoListAsync();
    }

    /// <summary>
    /// Needs only authentication and returns bare user Guids rather than select items.
    /// </summary>
    [Authorize]
    [HttpGet("GetPhlebotomistUserIdList")]
    public async Task<ResultDto<List<Guid>>> GetPhlebotomistUserIdListAsync()
    {
        return await PhlebotomistAppService.GetPhlebotomistUserIdListAsync();
    }
}
