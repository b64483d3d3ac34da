/*
 * Serves state records under api/adminpanel/State by forwarding each action to an injected
 * IStateAppService, an interface the controller also implements. Get and GetList need the State
 * policy. Writes need the Create, Update or Delete policy. The country-filtered select list needs
 * only a signed-in caller.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.State;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/State")]
[ApiVersion("1.0")]
public class StateController : adminpanelController, IStateAppService
{
    private IStateAppService StateAppService;

    public StateController(IStateAppService stateAppService)
    {
        StateAppService = stateAppService;
    }

    [Authorize("Adminpanel.State")]
    [HttpGet]
    [Route("{id:Guid}")]
    public async Task<ResultDto<StateDto>> GetAsync(Guid id)
    {
        return await StateAppService.GetAsync(id);
    }

    [Authorize("Adminpanel.State")]
    [HttpGet]
    [Route("GetList")]
    public async Task<ResultDto<PagedResultDto<StateDto>>> GetListAsync(StateGetListDto input)
    {
        return await StateAppService.GetListAsync(input);
    }

    /// <summary>
    /// countryId is not in the route and binds from the query string, e.g.
    /// GetStatesSelectTwoListByCountryId?countryId=&lt;guid&gt;.
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("GetStatesSelectTwoListByCountryId")]
    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId)
    {
        return await StateAppService.GetStatesSelectTwoListByCountryIdAsync(countryId);
    }

    /// <summary>
    /// With no Route attribute, this action answers POST on the bare class route.
    /// </summary>
    [Authorize("Adminpanel.State.Create")]
    [HttpPost]
    public async Task<ResultDto<StateDto>> CreateAsync(CreateStateDto input)
    {
        return await StateAppService.CreateAsync(input);
    }

    /// <summary>
    /// Update and Delete use the same {id:Guid} template as Get, and the verb selects the action.
    /// </summary>
    [Authorize("Adminpanel.State.Update")]
    [HttpPut]
    [Route("{id:Guid}")]
    public async Task<ResultDto<StateDto>> UpdateAsync(Guid id, UpdateStateDto input)
    {
        return await StateAppService.UpdateAsync(id, input);
    }

    /// <summary>
    /// The task returns no value, only completion or the service's exception.
    /// </summary>
    [Authorize("Adminpanel.State.Delete")]
    [HttpDelete]
    [Route("{id:Guid}")]
    public async Task DeleteAsync(Guid id)
    {
        await StateAppService.DeleteAsync(id);
    }
}
