/*
 * Implements the patient-location contract on top of CrudOperationAppService, working with the
 * PatientLocation entity through adminpanelDbContext. The interface's create, read, list, update
 * and delete members are not defined here, so the base class provides them. The methods below only
 * forward to inherited helpers under the names the interface requires.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.PatientLocation;

public class PatientLocation : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}

public class PatientLocationAppService : CrudOperationAppService<PatientLocation, PatientLocationDto, CreateUpdatePatientLocationDto, CreateUpdatePatientLocationDto, PatientLocationGetListDto>, IPatientLocationAppService
{
    public PatientLocationAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// No predicate is passed, so every location is turned into an option.
    /// </summary>
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetPatientLocationsSelectTwoListAsync() => ToSelectTwoListAsync();

    public Task<ResultDto<CreateUpdatePatientLocationDto>> GetPatientLocationForUpdateAsync(Guid id) =>
        MapForUpdateAsync<CreateUpdatePatientLocationDto>(id);

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientLocationNamesForAutoCompleteAsync(string term) =>
        GetAutoCompleteAsync(term);
}
