/*
 * Serves region records under api/adminpanel/Region by forwarding every action to an injected
 * IRegionAppService, an interface the controller also implements. Reads need the Region policy.
 * Writes need the matching Create, Update or Delete policy. The city-filtered select list needs
 * only a signed-in caller.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Region;
using gardenor.lims.adminpanel.RegionP;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/Region")]
[ApiVersion("1.0")]
public class RegionController : adminpanelController, IRegionAppService
{
    private IRegionAppService RegionAppService;

    public RegionController(IRegionAppService regionAppService)
    {
        RegionAppService = regionAppService;
    }

    [Authorize("Adminpanel.Region")]
    [HttpGet]
    [Route("{id:Guid}")]
    public async Task<ResultDto<RegionDto>> GetAsync(Guid id)
    {
        return await RegionAppService.GetAsync(id);
    }
    /// <summary>
    /// name is not in the route, so it binds from the query string, e.g.
    /// GetRegionByName?name=North. If the key is missing, null is passed on as is.
    /// </summary>
    [Authorize("Adminpanel.Region")]
    [HttpGet]
    [Route("GetRegionByName")]
    public Task<ResultDto<RegionDto>> GetRegionByNameAsync(string name)
        => RegionAppService.GetRegionByNameAsync(name);

    [Authorize("Adminpanel.Region")]
    [HttpGet]
    [Route("GetList")]
    public async Task<ResultDto<PagedResultDto<RegionDto>>> GetListAsync(RegionGetListDto input)
    {
        return await RegionAppService.GetListAsync(input);
    }

    /// <summary>
    /// With no Route attribute, this action answers POST on the bare class route.
    /// </summary>
    [Authorize("Adminpanel.Region.Create")]
    [HttpPost]
    public async Task<ResultDto<RegionDto>> CreateAsync(CreateRegionDto input)
    {
        return await RegionAppService.CreateAsync(input);
    }
    /// <summary>
    /// cityId binds from the query string. Any signed-in caller may use this, with no Region policy
    /// needed.
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("GetRegionsSelectTwoListByCityId")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetRegionsSelectTwoListByCityIdAsync(Guid cityId)
    {
        return RegionAppService.GetRegionsSelectTwoListByCityIdAsync(cityId);
    }

    /// <summary>
    /// Update and Delete share the {id:Guid} template with Get, and the HTTP verb picks the action.
    /// </summary>
    [Authorize("Adminpanel.Region.Update")]
    [HttpPut]
    [Route("{id:Guid}")]
    public async Task<ResultDto<RegionDto>> UpdateAsync(Guid id, UpdateRegionDto input)
    {
        return await RegionAppService.UpdateAsync(id, input);
    }

    /// <summary>
    /// The task returns no result to the caller, only completion or a failure from the service.
    /// </summary>
    [Authorize("Adminpanel.Region.Delete")]
    [HttpDelete]
    [Route("{id:Guid}")]
    public async Task DeleteAsync(Guid id)
    {
        await RegionAppService.DeleteAsync(id);

    }
}
