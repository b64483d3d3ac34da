/*
 * Serves organization management over HTTP under api/adminpanel/Organization. The class implements
 * the same application-service interface it receives in its constructor and hands every action
 * unchanged to that instance. The class-level Authorize requires an authenticated caller, and any
 * policy named on an action must pass as well. Results come back in the service's ResultDto
 * wrapper with no mapping here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.Organization;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Patient;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/Organization")]
[ApiVersion("1.0")]
public class OrganizationController : adminpanelController, IOrganizationAppService
{
    /// <summary>
    /// Assigned once in the constructor. The controller holds no other state, so each endpoint
    /// behaves exactly like the service call it forwards to.
    /// </summary>
    private readonly IOrganizationAppService OrganizationAppService;

    public OrganizationController(IOrganizationAppService organizationAppService)
    {
        OrganizationAppService = organizationAppService;
    }

    [Authorize("Adminpanel.Organization.Create")]
    [HttpPost]
    public async Task<ResultDto<OrganizationDto>> CreateAsync(CreateUpdateOrganizationDto input)
    {
        return await OrganizationAppService.CreateAsync(input);
    }

    /// <summary>
    /// The id is not in the DELETE route template, so it has to be bound from another source, such
    /// as the query string.
    /// </summary>
    [Authorize("Adminpanel.Organization.Delete")]
    [HttpDelete]
    public async Task<ResultDto<bool>> DeleteAsync(Guid id)
    {
        return await OrganizationAppService.DeleteAsync(id);
    }

    [Authorize("Adminpanel.Organization")]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<OrganizationDto>> GetAsync(Guid id)
    {
        return await OrganizationAppService.GetAsync(id);
    }

    [Authorize("Adminpanel.Organization")]
    [HttpGet("GetList")]
    public async Task<ResultDto<PagedResultDto<OrganizationDto>>> GetListAsync(OrganizationGetListDto input)
    {
        return await OrganizationAppService.GetListAsync(input);
    }

    [Authorize("Adminpanel.Organization")]
    [HttpGet("GetOrganizationForUpdate")]
    public async Task<ResultDto<CreateUpdateOrganizationDto>> GetOrganizationForUpdateAsync(Guid id)
    {
        return await OrganizationAppService.GetOrganizationForUpdateAsync(id);
    }

    /// <summary>
    /// This list needs only a signed-in caller, with no permission policy.
    /// </summary>
    [Authorize]
    [HttpGet("GetOrganizationSelectTwoList")]
    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetOrganizationSelectTwoListAsync()
    {
        return await OrganizationAppService.GetOrganizationSelectTwoListAsync();
    }

    /// <summary>
    /// Unlike delete, the id here is a route segment and must parse as a Guid for the route to
    /// match. The request supplies the new values in input.
    /// </summary>
    [Authorize("Adminpanel.Organization.Update")]
    [HttpPut("{id:Guid}")]
    public async Task<ResultDto<OrganizationDto>> UpdateAsync(Guid id, CreateUpdateOrganizationDto input)
    {
        return await OrganizationAppService.UpdateAsync(id, input);
    }
}
