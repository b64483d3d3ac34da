/*
 * Serves patient locations under api/adminpanel/PatientLocation. The class implements the location
 * application-service interface and forwards each action to the injected implementation. Every
 * action needs an authenticated caller, and the create, update, delete and read policies on
 * individual actions must pass as well. The service shapes every response, and this class adds
 * only routing and authorization.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.PatientLocation;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/PatientLocation")]
[ApiVersion("1.0")]
public class PatientLocationController : adminpanelController, IPatientLocationAppService
{
    /// <summary>
    /// Assigned only in the constructor and read by every action.
    /// </summary>
    private IPatientLocationAppService PatientLocationAppService;

    public PatientLocationController(IPatientLocationAppService patientLocationAppService)
    {
        PatientLocationAppService = patientLocationAppService;
    }

    [Authorize("Adminpanel.PatientLocation.Create")]
    [HttpPost]
    public async Task<ResultDto<PatientLocationDto>> CreateAsync(CreateUpdatePatientLocationDto input)
    {
        return await PatientLocationAppService.CreateAsync(input);
    }

    /// <summary>
    /// Returns a bare Task, so a successful delete produces no result body. The id is not in the
    /// route template and is bound from elsewhere in the request, for example the query string.
    /// </summary>
    [Authorize("Adminpanel.PatientLocation.Delete")]
    [HttpDelete]
    public async Task DeleteAsync(Guid id)
    {
        await PatientLocationAppService.DeleteAsync(id);
    }

    [Authorize("Adminpanel.PatientLocation")]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<PatientLocationDto>> GetAsync(Guid id)
    {
        return await PatientLocationAppService.GetAsync(id);
    }

    [Authorize("Adminpanel.PatientLocation")]
    [HttpGet("GetList")]
    public async Task<ResultDto<PagedResultDto<PatientLocationDto>>> GetListAsync(PatientLocationGetListDto input)
    {
        return await PatientLocationAppService.GetListAsync(input);
    }

    /// <summary>
    /// This select list and the names autocomplete below need only authentication, not the
    /// PatientLocation read policy.
    /// </summary>
    [Authorize]
    [HttpGet("GetPatientLocationsSelectTwoList")]
    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetPatientLocationsSelectTwoListAsync()
    {
        return await PatientLocationAppService.GetPatientLocationsSelectTwoListAsync();
    }

    [Authorize("Adminpanel.PatientLocation")]
    [HttpGet("GetPatientLocationForUpdate")]
    public async Task<ResultDto<CreateUpdatePatientLocationDto>> GetPatientLocationForUpdateAsync(Guid id)
    {
        return await PatientLocationAppService.GetPatientLocationForUpdateAsync(id);
    }

    [Authorize]
    [HttpGet("GetPatientLocationNamesForAutoComplete")]
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientLocationNamesForAutoCompleteAsync(string term)
    {
        return await PatientLocationAppService.GetPatientLocationNamesForAutoCompleteAsync(term);
    }

    /// <summary>
    /// A plain PUT with no route template, so id is bound outside the path. This differs from the
    /// Organization update, which takes id as a Guid route segment.
    /// </summary>
    [Authorize("Adminpanel.PatientLocation.Update")]
    [HttpPut]
    public async Task<ResultDto<PatientLocationDto>> UpdateAsync(Guid id, CreateUpdatePatientLocationDto input)
    {
        return await PatientLocationAppService.UpdateAsync(id, input);
    }
}
