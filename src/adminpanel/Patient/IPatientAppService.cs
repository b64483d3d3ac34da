/*
 * Declares the patient service contract and its shapes. It covers lookups by id, user, own code
 * and Glab code; single and bulk creation; import from Glab by code; filtered listing, export and
 * autocomplete; activation; and a count comparison with Glab. Bulk operations return a tally of
 * successes and failures instead of stopping at the first error.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Patient;

public interface IPatientAppService : IApplicationService
{
    Task<ResultDto<PatientDto>> GetAsync(Guid id);
    Task<ResultDto<PatientDto>> GetByUserIdAsync(Guid id);
    Task<ResultDto<PatientDto>> GetPatientByCodeAsync(string code);
    Task<ResultDto<PatientDto>> GetPatientByGlabCodeAsync(string code);
    Task<ResultDto<PatientDto>> CreatePatientAsync(CreatePatientDto input);
    Task<ResultDto> EnsurePatientMappingByCodeAsync(string code);
    /// <summary>
    /// Returns which of the given Glab codes already exist locally, not the patients themselves.
    /// </summary>
    Task<ResultDto<List<string>>> GetPatientsByGlabCodesAsync(List<string> codes);
    Task<ResultDto<BulkPatientResultDto>> BulkCreatePatientsAsync(List<CreatePatientDto> inputs);
    Task<ResultDto<BulkPatientResultDto>> BulkEnsurePatientMappingsByCodesAsync(List<string> codes);
    Task<ResultDto> DeleteManyAsync(List<Guid> ids);
    Task<ResultDto> DeletePatientAsync(Guid id);
    Task<ResultDto<PagedResultDto<PatientDto>>> GetListAsync(PatientGetListDto input);
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientNamesForAutoCompleteAsync(string term);
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientUserNamesForAutoCompleteAsync(string term);
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientForAutoCompleteAsync(GetPatientDto input);
    Task<ResultDto<UpdatePatientDto>> GetUpdatePatientAsync(Guid id);
    Task<ResultDto<PatientDto>> ToggleUserActivationAsync(Guid id, bool isActive);
    Task<ResultDto<PatientDto>> UpdatePatientAsync(Guid id, UpdatePatientDto input);
    Task<IRemoteStreamContent> ExportPatientAsync(PatientGetListDto input);
    Task<ResultDto<PatientSyncSummaryDto>> ComparePatientsCountInGlabAndAdminPanel(CancellationToken cancellationToken = default);
}

public class PatientDto : EntityDto<Guid>
{
    public string Code { get; set; }
    /// <summary>
    /// Set by the Glab import path; CreatePatientDto has no such field.
    /// </summary>
    public string GlabCode { get; set; }
    public string Name { get; set; }
    public DateTime? BirthDate { get; set; }
    public string MobileNumber { get; set; }
    public Guid? UserId { get; set; }
    public string UserName { get; set; }
    public bool IsActive { get; set; }
}

public class CreatePatientDto
{
    public string Code { get; set; }
    public string Name { get; set; }
    public DateTime? BirthDate { get; set; }
    public string MobileNumber { get; set; }
    public Guid? UserId { get; set; }
    public string UserName { get; set; }
}

/// <summary>
/// Code, user and activation cannot be changed through this shape; activation has its own toggle.
/// </summary>
public class UpdatePatientDto
{
    public string Name { get; set; }
    public DateTime? BirthDate { get; set; }
    public string MobileNumber { get; set; }
}

public class PatientGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
    /// <summary>
    /// Null lists both active and inactive patients.
    /// </summary>
    public bool? IsActive { get; set; }
}

/// <summary>
/// Each non-empty field narrows the search; all empty matches every patient.
/// </summary>
public class GetPatientDto
{
    public string Code { get; set; }
    public string Name { get; set; }
    public string MobileNumber { get; set; }
}

public class BulkPatientResultDto
{
    public int SucceededCount { get; set; }
    public int FailedCount { get; set; }
    /// <summary>
    /// One entry per failed item, prefixed with that item's label.
    /// </summary>
    public List<string> Errors { get; set; } = new List<string>();
}

public class PatientSyncSummaryDto
{
    public int GlabCount { get; set; }
    public int AdminPanelCount { get; set; }
    /// <summary>
    /// Glab count minus local count, so a positive value means Glab holds more, e.g. 120 and 115
    /// give 5.
    /// </summary>
    public int Difference { get; set; }
}
