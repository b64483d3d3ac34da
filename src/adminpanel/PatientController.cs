/*
 * Serves patient records under api/adminpanel/Patient. The class implements the patient
 * application-service interface itself and passes every action straight to the injected
 * implementation. Authorization stacks: the class-level Authorize demands an authenticated caller,
 * and any permission policy on an action must also pass. Lookups, single and bulk creation, code
 * mappings, deletes, autocomplete, activation and export are all resolved in the service, and
 * nothing here validates, transforms or catches. The expression-bodied actions return the
 * service's task directly while the others await it, and the caller sees the same result either
 * way.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Patient;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/Patient")]
[ApiVersion("1.0")]
public class PatientController : adminpanelController, IPatientAppService
{
    /// <summary>
    /// Set in the constructor and only read after that. Every action depends on it.
    /// </summary>
    private IPatientAppService PatientAppService;

    public PatientController(IPatientAppService patientAppService)
    {
        PatientAppService = patientAppService;
    }

    [Authorize("Adminpanel.Patient")]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<PatientDto>> GetAsync(Guid id)
    {
        return await PatientAppService.GetAsync(id);
    }

    /// <summary>
    /// Needs only a signed-in caller, not the Adminpanel.Patient policy that GetAsync requires.
    /// </summary>
    [Authorize]
    [HttpGet("GetByUserId")]
    public async Task<ResultDto<PatientDto>> GetByUserIdAsync(Guid id)
    {
        return await PatientAppService.GetByUserIdAsync(id);
    }

    /// <summary>
    /// This action and GetPatientByGlabCodeAsync below have no action-level attribute. They fall
    /// back to the class-level Authorize, so any authenticated user can call them.
    /// </summary>
    [HttpGet("GetPatientByCode")]
    public Task<ResultDto<PatientDto>> GetPatientByCodeAsync(string code) => PatientAppService.GetPatientByCodeAsync(code);

    [HttpGet("GetPatientByGlabCode")]
    public Task<ResultDto<PatientDto>> GetPatientByGlabCodeAsync(string code) => PatientAppService.GetPatientByGlabCodeAsync(code);

    [Authorize("Adminpanel.Patient.Create")]
    [HttpPost("CreatePatient")]
    public async Task<ResultDto<PatientDto>> CreatePatientAsync(CreatePatientDto input)
    {
        return await PatientAppService.CreatePatientAsync(input);
    }

    /// <summary>
    /// Shares the create permission with CreatePatientAsync and the two bulk endpoints below, so
    /// one grant covers all four.
    /// </summary>
    [Authorize("Adminpanel.Patient.Create")]
    [HttpPost("EnsurePatientMappingByCode")]
    public async Task<ResultDto> EnsurePatientMappingByCodeAsync(string code)
    {
        return await PatientAppService.EnsurePatientMappingByCodeAsync(code);
    }

    /// <summary>
    /// Uses POST although it takes a list of codes and returns strings. It is guarded by the read
    /// policy rather than create.
    /// </summary>
    [Authorize("Adminpanel.Patient")]
    [HttpPost("GetPatientsByGlabCodes")]
    public Task<ResultDto<List<string>>> GetPatientsByGlabCodesAsync(List<string> codes) => PatientAppService.GetPatientsByGlabCodesAsync(codes);

    [Authorize("Adminpanel.Patient.Create")]
    [HttpPost("BulkCreatePatients")]
    public Task<ResultDto<BulkPatientResultDto>> BulkCreatePatientsAsync(List<CreatePatientDto> inputs) => PatientAppService.BulkCreatePatientsAsync(inputs);

    [Authorize("Adminpanel.Patient.Create")]
    [HttpPost("BulkEnsurePatientMappingsByCodes")]
    public Task<ResultDto<BulkPatientResultDto>> BulkEnsurePatientMappingsByCodesAsync(List<string> codes) => PatientAppService.BulkEnsurePatientMappingsByCodesAsync(codes);

    /// <summary>
    /// DeleteManyAsync and DeletePatientAsync share the delete permission. Both return a ResultDto
    /// with no payload type.
    /// </summary>
    [Authorize("Adminpanel.Patient.Delete")]
    [HttpDelete("DeleteMany")]
    public async Task<ResultDto> DeleteManyAsync(List<Guid> ids)
    {
        return await PatientAppService.DeleteManyAsync(ids);
    }

    [Authorize("Adminpanel.Patient.Delete")]
    [HttpDelete("DeletePatient")]
    public async Task<ResultDto> DeletePatientAsync(Guid id)
    {
        return await PatientAppService.DeletePatientAsync(id);
    }

    [Authorize("Adminpanel.Patient.GetList")]
    [HttpGet]
    public async Task<ResultDto<PagedResultDto<PatientDto>>> GetListAsync(PatientGetListDto input)
    {
        return await PatientAppService.GetListAsync(input);
    }

    [Authorize]
    [HttpGet("GetPatientNamesForAutoComplete")]
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientNamesForAutoCompleteAsync(string term)
    {
        return await PatientAppService.GetPatientNamesForAutoCompleteAsync(term);
    }

    [Authorize]
    [HttpGet("GetPatientUserNamesForAutoComplete")]
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientUserNamesForAutoCompleteAsync(string term)
    {
        return await PatientAppService.GetPatientUserNamesForAutoCompleteAsync(term);
    }

    [Authorize]
    [HttpGet("GetPatientForAutoComplete")]
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientForAutoCompleteAsync(GetPatientDto input)
    {
        return await PatientAppService.GetPatientForAutoCompleteAsync(input);
    }

    [Authorize("Adminpanel.Patient")]
    [HttpGet("GetUpdatePatient")]
    public async Task<ResultDto<UpdatePatientDto>> GetUpdatePatientAsync(Guid id)
    {
        return await PatientAppService.GetUpdatePatientAsync(id);
    }

    /// <summary>
    /// The caller supplies the wanted state in isActive, and it is forwarded unchanged together
    /// with the patient id.
    /// </summary>
    [Authorize("Adminpanel.Patient.Deactivate")]
    [HttpPut("ToggleUserActivation")]
    public async Task<ResultDto<PatientDto>> ToggleUserActivationAsync(Guid id, bool isActive)
    {
        return await PatientAppService.ToggleUserActivationAsync(id, isActive);
    }

    [Authorize("Adminpanel.Patient.Update")]
    [HttpPut("UpdatePatient")]
    public async Task<ResultDto<PatientDto>> UpdatePatientAsync(Guid id, UpdatePatientDto input)
    {
        return await PatientAppService.UpdatePatientAsync(id, input);
    }

    /// <summary>
    /// Returns IRemoteStreamContent instead of a ResultDto. ABP writes that content to the response
    /// as a file stream, not as a wrapped JSON result.
    /// </summary>
    [Authorize("Adminpanel.Patient.Export")]
    [HttpGet("ExportPatient")]
    public async Task<IRemoteStreamContent> ExportPatientAsync(PatientGetListDto input)
    {
        return await PatientAppService.ExportPatientAsync(input);
    }
    /// <summary>
    /// The only kebab-case route in this controller. ASP.NET Core binds the CancellationToken to
    /// the request's abort signal, so a client disconnect is passed on to the service as
    /// cancellation.
    /// </summary>
    [Authorize("Adminpanel.Patient")]
    [HttpPost("compare-patients-count")]
    public async Task<ResultDto<PatientSyncSummaryDto>> ComparePatientsCountInGlabAndAdminPanel(CancellationToken cancellationToken = default)
    {
        return await PatientAppService.ComparePatientsCountInGlabAndAdminPanel(cancellationToken);
    }

}
