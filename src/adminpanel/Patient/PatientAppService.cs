/*
 * Manages local patient records and their link to the Glab service. Single operations mostly
 * delegate to the generic CRUD base, with SaveAsync overridden so saves flagged as new need a
 * non-blank, unused Code. Import by Glab code first checks for an existing local mapping, then
 * fetches from Glab and saves through the same SaveAsync. Bulk create and bulk import send each
 * item through the single-item path and tally the results. Listing, export and autocomplete share
 * LIKE-based contains matching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.Glab;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using gardenor.lims.Utility.Utility;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Patient;

public class Patient : ICrudEntity
{
    public Guid Id { get; set; }
    public string Code { get; set; }
    public string GlabCode { get; set; }
    public string Name { get; set; }
    public DateTime? BirthDate { get; set; }
    public string MobileNumber { get; set; }
    public Guid? UserId { get; set; }
    public string UserName { get; set; }
    public bool IsActive { get; set; } = true;
}

public class PatientAppService : CrudOperationAppService<Patient, PatientDto, CreatePatientDto, UpdatePatientDto, PatientGetListDto>, IPatientAppService
{
    private readonly GlabClient _glabClient;

    public PatientAppService(adminpanelDbContext dbContext, GlabClient glabClient) : base(dbContext)
    {
        _glabClient = glabClient;
    }

    public Task<ResultDto<PatientDto>> GetByUserIdAsync(Guid id) => FindOneAsync(p => p.UserId == id);

    public Task<ResultDto<PatientDto>> GetPatientByCodeAsync(string code) => FindOneAsync(p => p.Code == code);

    public Task<ResultDto<PatientDto>> GetPatientByGlabCodeAsync(string code) => FindOneAsync(p => p.GlabCode == code);

    public Task<ResultDto<PatientDto>> CreatePatientAsync(CreatePatientDto input) => CreateAsync(input);

    public async Task<ResultDto> EnsurePatientMappingByCodeAsync(string code)
    {
        // Already mapped if any local patient carries this Glab code; nothing is fetched and the
        // call succeeds.
        if (await Entities.AnyAsync(p => p.GlabCode == code))
        {
            return ResultDto.Ok();
        }

        var glabPatient = await _glabClient.GetPatientAsync(code);
        if (glabPatient == null)
        {
            return ResultDto.Fail("Patient " + code + " was not found in Glab");
        }

        // The Glab record is mapped onto a new patient with a fresh id, and GlabCode is then set
        // from the requested code. Whatever Code the mapping produces must still pass the checks
        // in SaveAsync, or the import fails.
        var patient = ObjectMapper.Map(glabPatient, new Patient { Id = Guid.NewGuid() });
        patient.GlabCode = code;
        return await SaveAsync(patient, true);
    }

    public async Task<ResultDto<List<string>>> GetPatientsByGlabCodesAsync(List<string> codes) =>
        ResultDto<List<string>>.Ok(await Entities.Where(p => codes.Contains(p.GlabCode)).Select(p => p.GlabCode).ToListAsync());

    public Task<ResultDto<BulkPatientResultDto>> BulkCreatePatientsAsync(List<CreatePatientDto> inputs) =>
        RunEachAsync(inputs, async input => await CreatePatientAsync(input), input => input.Code);

    public Task<ResultDto<BulkPatientResultDto>> BulkEnsurePatientMappingsByCodesAsync(List<string> codes) =>
        RunEachAsync(codes, EnsurePatientMappingByCodeAsync, code => code);

    public async Task<ResultDto> DeleteManyAsync(List<Guid> ids)
    {
        var patients = await Entities.Where(p => ids.Contains(p.Id)).ToListAsync();
        // Duplicate ids are collapsed before counting, and any missing id fails the whole batch
        // with nothing deleted.
        if (patients.Count != ids.Distinct().Count())
        {
            return ResultDto.Fail(NotFoundMessage);
        }

        Entities.RemoveRange(patients);
        await DbContext.SaveChangesAsync();
        return ResultDto.Ok();
    }

    public Task<ResultDto> DeletePatientAsync(Guid id) => DeleteManyAsync(new List<Guid> { id });

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientNamesForAutoCompleteAsync(string term) => GetAutoCompleteAsync(term);

    /// <summary>
    /// Only patients linked to a user appear, and the returned id is the user id, not the patient
    /// id.
    /// </summary>
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientUserNamesForAutoCompleteAsync(string term) =>
        ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>.Ok(await AutoComplete.ToPageAsync(
            Entities.Where(p => p.UserId != null && p.UserName != null && (string.IsNullOrEmpty(term) || EF.Functions.Like(p.UserName, "%" + term + "%"))).OrderBy(p => p.UserName),
            p => new SelectTwoDto<Guid> { Id = p.UserId.Value, Text = p.UserName }));

    /// <summary>
    /// Code and name use LIKE while mobile number uses Contains, and empty fields are ignored. The
    /// display text joins code and name, e.g. code P01 and name X give P01 - X.
    /// </summary>
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPatientForAutoCompleteAsync(GetPatientDto input) =>
        ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>.Ok(await AutoComplete.ToPageAsync(
            Entities.Where(p => (string.IsNullOrEmpty(input.Code) || EF.Functions.Like(p.Code, "%" + input.Code + "%")) &&
                                (string.IsNullOrEmpty(input.Name) || EF.Functions.Like(p.Name, "%" + input.Name + "%")) &&
                                (string.IsNullOrEmpty(input.MobileNumber) || p.MobileNumber.Contains(input.MobileNumber)))
                .OrderBy(p => p.Name),
            p => new SelectTwoDto<Guid> { Id = p.Id, Text = p.Code + " - " + p.Name }));

    public Task<ResultDto<UpdatePatientDto>> GetUpdatePatientAsync(Guid id) => MapForUpdateAsync<UpdatePatientDto>(id);

    public async Task<ResultDto<PatientDto>> ToggleUserActivationAsync(Guid id, bool isActive)
    {
        var patient = await Entities.FindAsync(id);
        if (patient == null)
        {
            return ResultDto<PatientDto>.Fail(NotFoundMessage);
        }

        // Only the flag changes; no log entry is written, unlike the coverage plan toggle.
        patient.IsActive = isActive;
        await DbContext.SaveChangesAsync();
        return ResultDto<PatientDto>.Ok(MapToDto(patient));
    }

    public Task<ResultDto<PatientDto>> UpdatePatientAsync(Guid id, UpdatePatientDto input) => UpdateAsync(id, input);

    public async Task<IRemoteStreamContent> ExportPatientAsync(PatientGetListDto input)
    {
        // Same filter as the list endpoint but without paging, so every matching patient is
        // exported, sorted by name.
        var rows = await ApplyFilter(Entities, input).OrderBy(p => p.Name)
            .Select(p => new { p.Code, p.Name, p.BirthDate, p.MobileNumber, p.IsActive }).ToListAsync();
        return ExcelFile.Create(rows, "patients.xlsx");
    }

    public async Task<ResultDto<PatientSyncSummaryDto>> ComparePatientsCountInGlabAndAdminPanel(CancellationToken cancellationToken = default)
    {
        var glabCount = await _glabClient.GetPatientsCountAsync(cancellationToken);
        var adminPanelCount = await Entities.CountAsync(cancellationToken);
        return ResultDto<PatientSyncSummaryDto>.Ok(new PatientSyncSummaryDto
        {
            GlabCount = glabCount,
            AdminPanelCount = adminPanelCount,
            Difference = glabCount - adminPanelCount
        });
    }

    /// <summary>
    /// Replaces the base filter instead of extending it. A non-empty Filter matches code or name by
    /// LIKE, or mobile number by substring, and IsActive must match when set.
    /// </summary>
    protected override IQueryable<Patient> ApplyFilter(IQueryable<Patient> query, PatientGetListDto input) =>
        query.Where(p => (string.IsNullOrEmpty(input.Filter) || EF.Functions.Like(p.Code, "%" + input.Filter + "%") || EF.Functions.Like(p.Name, "%" + input.Filter + "%") || p.MobileNumber.Contains(input.Filter)) &&
                         (input.IsActive == null || p.IsActive == input.IsActive));

    protected override async Task<ResultDto<PatientDto>> SaveAsync(Patient entity, bool isNew)
    {
        // Both checks run only for new records, so updates never re-check Code.
        if (isNew && string.IsNullOrWhiteSpace(entity.Code))
        {
            return ResultDto<PatientDto>.Fail("Code is required");
        }

        if (isNew && await Entities.AnyAsync(p => p.Code == entity.Code))
        {
            return ResultDto<PatientDto>.Fail("Patient code " + entity.Code + " is already used");
        }

        return await base.SaveAsync(entity, isNew);
    }

    /// <summary>
    /// Awaits each item before starting the next and keeps going after failures. The result is Ok
    /// once the loop finishes, with counts and labelled messages in the summary. E.g. three codes
    /// where the second is absent from Glab give 2 succeeded, 1 failed and one error prefixed with
    /// that code.
    /// </summary>
    private static async Task<ResultDto<BulkPatientResultDto>> RunEachAsync<T>(IEnumerable<T> items, Func<T, Task<ResultDto>> run, Func<T, string> label)
    {
        var summary = new BulkPatientResultDto();
        foreach (var item in items)
        {
            var result = await run(item);
            if (result.Success)
            {
                summary.SucceededCount++;
            }
            else
            {
                summary.FailedCount++;
                summary.Errors.Add(label(item) + ": " + result.Message);
            }
        }

        return ResultDto<BulkPatientResultDto>.Ok(summary);
    }
}
