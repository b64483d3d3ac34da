/*
 * Declares the patient-location service contract and the three shapes it exchanges: an output with
 * an id and name, a list request that adds a text filter to paging and sorting, and a
 * create/update input holding only a name. Every member except DeleteAsync wraps its payload in
 * ResultDto, so callers check success before reading the data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.PatientLocation;

public interface IPatientLocationAppService : IApplicationService
{
    Task<ResultDto<PatientLocationDto>> CreateAsync(CreateUpdatePatientLocationDto input);
    Task DeleteAsync(Guid id);
    Task<ResultDto<PatientLocationDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<PatientLocationDto>>> GetListAsync(PatientLocationGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetPatientLocationsSelectTwoListAsync();
    Task<ResultDto<CreateUpdatePatientLocationDto>> GetPatientLocationForUpdateAsync(Guid id);
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientLocationNamesForAutoCompleteAsync(string term);
    Task<ResultDto<PatientLocationDto>> UpdateAsync(Guid id, CreateUpdatePatientLocationDto input);
}

public class PatientLocationDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class PatientLocationGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

/// <summary>
/// One input type serves both create and update, and the service class passes it for both generic
/// slots.
/// </summary>
public class CreateUpdatePatientLocationDto
{
    public string Name { get; set; }
}
