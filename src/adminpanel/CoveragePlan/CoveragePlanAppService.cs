/*
 * Manages coverage plans, each tied to a provider, with priced service items, an action log and
 * branch links, each kept in a separate table keyed by the plan id. Create and update run the
 * generic base first and, only on success, replace the plan's item rows wholesale and log the
 * action. Upload validates every sheet row and then does the same replacement for each plan the
 * sheet names. Delete removes plans, items, logs and branch links in one save, and export writes a
 * plan's items as a sheet in the same row shape upload reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using gardenor.lims.Utility.Utility;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;
using MiniExcelLibs.Exceptions;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.CoveragePlan;

public class CoveragePlan : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid ProviderId { get; set; }
    public string ProviderName { get; set; }
    public bool IsActive { get; set; } = true;
}

public class CoveragePlanItem
{
    public long Id { get; set; }
    public Guid CoveragePlanId { get; set; }
    public string ServiceCode { get; set; }
    public decimal Price { get; set; }
}

/// <summary>
/// Audit entry staged by AddLog. Action holds a literal passed by callers: Created, Updated,
/// Uploaded, Activated or Deactivated.
/// </summary>
public class CoveragePlanLog
{
    public long Id { get; set; }
    public Guid CoveragePlanId { get; set; }
    public string Action { get; set; }
    public DateTime CreationTime { get; set; }
}

/// <summary>
/// Row shape for both export and upload, so exported headers are the ones upload reads back. Price
/// is nullable so an empty cell reaches the null check in UploadAsync.
/// </summary>
public class CoveragePlanSheetRow
{
    public string PlanName { get; set; }
    public string ServiceCode { get; set; }
    public decimal? Price { get; set; }
}

public class CoveragePlanAppService : CrudOperationAppService<CoveragePlan, CoveragePlanDto, CreateCoveragePlanDto, UpdateCoveragePlanDto, CoveragePlanGetListDto>, ICoveragePlanAppService
{
    public CoveragePlanAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// These tables hold the plan id as a plain Guid, so every query and removal here filters on
    /// CoveragePlanId explicitly.
    /// </summary>
    private DbSet<CoveragePlanItem> Items => DbContext.Set<CoveragePlanItem>();
    private DbSet<CoveragePlanLog> Logs => DbContext.Set<CoveragePlanLog>();
    private DbSet<Branch.BranchCoveragePlan> BranchLinks => DbContext.Set<Branch.BranchCoveragePlan>();

    public Task<ResultDto<CoveragePlanDto>> GetCoveragePlanByNameAsync(string name) => FindOneAsync(p => p.Name == name);

    public async Task<ResultDto<PagedResultDto<CoveragePlanDto>>> GetCoveragePlansListForLinkedRequirementsAsync(CoveragePlanGetListDto input) =>
        ResultDto<PagedResultDto<CoveragePlanDto>>.Ok(await Paging.ToPagedResultAsync(ApplyFilter(Entities.Where(p => p.IsActive), input), input, "Name", MapToDto));

    public async Task<ResultDto<PagedResultDto<CoveragePlanLogDto>>> GetCoveragePlanLogListAsync(CoveragePlanLogGetListDto input) =>
        ResultDto<PagedResultDto<CoveragePlanLogDto>>.Ok(await Paging.ToPagedResultAsync(
            Logs.Where(l => l.CoveragePlanId == input.CoveragePlanId), input, "CreationTime desc", l => ObjectMapper.Map(l, new CoveragePlanLogDto())));

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCoveragePlansSelectTwoListByProviderIdAsync(Guid providerId) =>
        ToSelectTwoListAsync(p => p.ProviderId == providerId);

    /// <summary>
    /// A null or empty term matches all of the provider's plans. Otherwise the term is wrapped for
    /// a contains-style LIKE on Name, e.g. gold becomes %gold%.
    /// </summary>
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCoveragePlansSelectTwoListByProviderIdForAutoCompleteAsync(Guid providerId, string term) =>
        ToSelectTwoListAsync(p => p.ProviderId == providerId && (string.IsNullOrEmpty(term) || EF.Functions.Like(p.Name, "%" + term + "%")));

    /// <summary>
    /// Items are written only when the base create succeeds, using the id carried in the returned
    /// DTO, in a separate save after the base call.
    /// </summary>
    public override async Task<ResultDto<CoveragePlanDto>> CreateAsync(CreateCoveragePlanDto input)
    {
        var result = await base.CreateAsync(input);
        return result.Success ? await SaveItemsAsync(result, input.Items, "Created") : result;
    }

    public override async Task<ResultDto<CoveragePlanDto>> UpdateAsync(Guid id, UpdateCoveragePlanDto input)
    {
        var result = await base.UpdateAsync(id, input);
        return result.Success ? await SaveItemsAsync(result, input.Items, "Updated") : result;
    }

    public new Task<ResultDto> DeleteAsync(Guid id) => DeleteManyAsync(new List<Guid> { id });

    public async Task<ResultDto> DeleteManyAsync(List<Guid> ids)
    {
        var plans = await Entities.Where(p => ids.Contains(p.Id)).ToListAsync();
        // Counts distinct ids so duplicates don't look missing; if any id has no plan, nothing is
        // removed. E.g. ids {A, A, B} with both plans present gives 2 == 2 and proceeds.
        if (plans.Count != ids.Distinct().Count())
        {
            return ResultDto.Fail(NotFoundMessage);
        }

        // All four removals are staged and committed by the single SaveChangesAsync below.
        Entities.RemoveRange(plans);
        Items.RemoveRange(Items.Where(i => ids.Contains(i.CoveragePlanId)));
        Logs.RemoveRange(Logs.Where(l => ids.Contains(l.CoveragePlanId)));
        BranchLinks.RemoveRange(BranchLinks.Where(l => ids.Contains(l.CoveragePlanId)));
        await DbContext.SaveChangesAsync();
        return ResultDto.Ok();
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesForAutoCompleteAsync(string term) => GetAutoCompleteAsync(term);

    /// <summary>
    /// Inner join, so a link whose branch row is gone is dropped; results are sorted by branch
    /// name.
    /// </summary>
    public async Task<ResultDto<List<CoveragePlanBranchDto>>> GetCoveragePlanBranchesAsync(Guid coveragePlanId) =>
        ResultDto<List<CoveragePlanBranchDto>>.Ok(await BranchLinks.Where(l => l.CoveragePlanId == coveragePlanId)
            .Join(DbContext.Set<Branch.Branch>(), l => l.BranchId, b => b.Id, (l, b) => new CoveragePlanBranchDto { BranchId = b.Id, BranchName = b.Name })
            .OrderBy(b => b.BranchName).ToListAsync());

    public async Task<ResultDto<CoveragePlanDto>> ToggleCoveragePlanActivationAsync(Guid id, bool isActive)
    {
        var plan = await Entities.FindAsync(id);
        if (plan == null)
        {
            return ResultDto<CoveragePlanDto>.Fail(NotFoundMessage);
        }

        plan.IsActive = isActive;
        AddLog(id, isActive ? "Activated" : "Deactivated");
        await DbContext.SaveChangesAsync();
        return ResultDto<CoveragePlanDto>.Ok(MapToDto(plan));
    }

    public async Task<ResultDto<UpdateCoveragePlanDto>> GetForUpdateAsync(Guid id)
    {
        // Plan fields come from the base mapping; the item list is filled only when the plan was
        // found, ordered by service code.
        var result = await MapForUpdateAsync<UpdateCoveragePlanDto>(id);
        if (result.Success)
        {
            result.Data.Items = await Items.Where(i => i.CoveragePlanId == id).OrderBy(i => i.ServiceCode)
                .Select(i => new CoveragePlanItemDto { ServiceCode = i.ServiceCode, Price = i.Price }).ToListAsync();
        }

        return result;
    }

    public async Task<IRemoteStreamContent> ExportCoveragePlanAsync(Guid id)
    {
        var plan = await FindOrThrowAsync(id);
        // Each row repeats the plan name so the sheet carries the PlanName column upload uses to
        // route rows back.
        var rows = await Items.Where(i => i.CoveragePlanId == id).OrderBy(i => i.ServiceCode)
            .Select(i => new CoveragePlanSheetRow { PlanName = plan.Name, ServiceCode = i.ServiceCode, Price = i.Price }).ToListAsync();
        return ExcelFile.Create(rows, plan.Name + ".xlsx");
    }

    public async Task<ResultDto> UploadAsync(IRemoteStreamContent excelSheet)
    {
        if (excelSheet == null)
        {
            return ResultDto.Fail("No Excel sheet was uploaded");
        }

        var sheet = new MemoryStream();
        await excelSheet.GetStream().CopyToAsync(sheet);
        List<CoveragePlanSheetRow> rows;
        try
        {
            // Columns map to CoveragePlanSheetRow properties by header name. A Price cell that
            // cannot convert aborts the parse and is reported with the exception's row.
            rows = sheet.Query<CoveragePlanSheetRow>(excelType: ExcelType.XLSX).ToList();
        }
        catch (ExcelInvalidCastException e)
        {
            return ResultDto.Fail($"Row {e.Row}: Price must be a number of zero or more");
        }

        var plans = await Entities.ToListAsync();
        var errors = new List<string>();
        for (var i = 0; i < rows.Count; i++)
        {
            // Row 1 holds headers, so rows[0] is reported as Row 2.
            var rowNumber = i + 2;
            // A name must match exactly one plan; zero matches or a duplicated plan name both
            // reject the row, because the write below looks plans up by name.
            if (plans.Count(p => p.Name == rows[i].PlanName) != 1)
            {
                errors.Add($"Row {rowNumber}: coverage plan '{rows[i].PlanName}' was not found or is not unique");
            }

            if (string.IsNullOrWhiteSpace(rows[i].ServiceCode))
            {
                errors.Add($"Row {rowNumber}: ServiceCode is required");
            }

            if (rows[i].Price is null or < 0)
            {
                errors.Add($"Row {rowNumber}: Price must be a number of zero or more");
            }
        }

        // Every row is validated before anything is written, so one bad row rejects the whole file
        // and all messages return together, one per line.
        if (errors.Count > 0)
        {
            return ResultDto.Fail(string.Join(Environment.NewLine, errors));
        }

        // Each named plan's items become exactly its rows in the sheet, and plans the sheet does
        // not name are left unchanged. Price.Value cannot be null here because null prices were
        // rejected above.
        foreach (var group in rows.GroupBy(r => r.PlanName))
        {
            ReplaceItems(plans.First(p => p.Name == group.Key).Id,
                group.Select(r => new CoveragePlanItemDto { ServiceCode = r.ServiceCode, Price = r.Price.Value }), "Uploaded");
        }

        await DbContext.SaveChangesAsync();
        return ResultDto.Ok();
    }

    protected override IQueryable<CoveragePlan> ApplyFilter(IQueryable<CoveragePlan> query, CoveragePlanGetListDto input) =>
        base.ApplyFilter(query, input).Where(p => input.ProviderId == null || p.ProviderId == input.ProviderId);

    private async Task<ResultDto<CoveragePlanDto>> SaveItemsAsync(ResultDto<CoveragePlanDto> result, IEnumerable<CoveragePlanItemDto> items, string action)
    {
        // A null item list counts as empty, which deletes all of the plan's existing items.
        ReplaceItems(result.Data.Id, items ?? Enumerable.Empty<CoveragePlanItemDto>(), action);
        await DbContext.SaveChangesAsync();
        return result;
    }

    /// <summary>
    /// Stages removal of the plan's current items, the new items and a log entry; nothing is
    /// written until the caller saves. Duplicate service codes in the input are all kept as
    /// separate rows.
    /// </summary>
    private void ReplaceItems(Guid planId, IEnumerable<CoveragePlanItemDto> items, string action)
    {
        Items.RemoveRange(Items.Where(i => i.CoveragePlanId == planId));
        Items.AddRange(items.Select(i => new CoveragePlanItem { CoveragePlanId = planId, ServiceCode = i.ServiceCode, Price = i.Price }));
        AddLog(planId, action);
    }

    private void AddLog(Guid planId, string action) =>
        Logs.Add(new CoveragePlanLog { CoveragePlanId = planId, Action = action, CreationTime = DateTime.UtcNow });
}
