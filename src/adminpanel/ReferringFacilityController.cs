/*
 * Exposes referring facility records over HTTP under api/adminpanel/ReferringFacility. The
 * controller implements the same app service interface it receives in its constructor and forwards
 * every call, unchanged, to that injected instance. Access is layered: the class-level Authorize
 * requires a signed-in caller, and each method-level policy name is an extra requirement on top of
 * that.
 */
using gardenor.lims.adminpanel.Args.ReferringFacility;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.ReferringFacility;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using gardenor.lims.adminpanel.RegionP;
using System.Threading.Tasks;
using System;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using System.Collections.Generic;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/ReferringFacility")]
[ApiVersion("1.0")]
public class ReferringFacilityController :  adminpanelController, IReferringFacilityAppService
{
    private readonly IReferringFacilityAppService _referringFacilityService;

    public ReferringFacilityController(IReferringFacilityAppService referringFacilityService)
    {
        _referringFacilityService = referringFacilityService;
    }

    /// <summary>
    /// The :Guid constraint means a segment that is not a GUID does not match this route, so a
    /// literal path such as GetList is never treated as an id.
    /// </summary>
    [Authorize("Adminpanel.ReferringFacility")]
    [HttpGet]
    [Route("{id:Guid}")]
    public Task<gardenor.lims.ResultDto<ReferringFacilityDto>> GetAsync(Guid id)
    {
        return _referringFacilityService.GetAsync(id);
    }

    [Authorize("Adminpanel.ReferringFacility")]
    [HttpGet]
    [Route("GetList")]
    public Task<gardenor.lims.ResultDto<PagedResultDto<ReferringFacilityDto>>> GetListAsync(GetListReferringFacilityDto input)
    {
        return _referringFacilityService.GetListAsync(input);
    }
    /// <summary>
    /// Needs only a signed-in caller, not the ReferringFacility policy.
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("GetReferringFacilitySelectTwoList")]
    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetReferringFacilitySelectTwoListAsync()
    {
        return await _referringFacilityService.GetReferringFacilitySelectTwoListAsync();
    }

    [Authorize("Adminpanel.ReferringFacility.Create")]
    [HttpPost]
    [Route("Create")]
    public async Task<ResultDto<ReferringFacilityDto>> CreateAsync(ReferringFacilityDto input)
    {
        return await _referringFacilityService.CreateAsync(input);
    }

    /// <summary>
    /// id is not in the route template "Update", so it binds from another value source such as the
    /// query string, e.g. PUT .../ReferringFacility/Update?id=&lt;guid&gt;.
    /// </summary>
    [Authorize("Adminpanel.ReferringFacility.Update")]
    [HttpPut]
    [Route("Update")]
    public Task<gardenor.lims.ResultDto<ReferringFacilityDto>> UpdateAsync(Guid id, UpdateReferringFacilityArgs input)
    {
        return _referringFacilityService.UpdateAsync(id, input);
    }
    /// <summary>
    /// id binds the same way as in Update, and the task returns no body.
    /// </summary>
    [Authorize("Adminpanel.ReferringFacility.Delete")]
    [HttpDelete]
    [Route("Delete")]
    public Task DeleteAsync(Guid id)
    {
        return _referringFacilityService.DeleteAsync(id);
    }

}
