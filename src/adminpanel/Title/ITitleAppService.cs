/*
 * Contract and DTOs for managing titles, each with a Name and a Code: lookup by id or by code, a
 * paged list filtered on name, a select-box list, create, update and delete. All but delete return
 * ResultDto, so a missing title comes back as a failed result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Title;

public interface ITitleAppService : IApplicationService
{
    Task<ResultDto<TitleDto>> GetAsync(Guid id);
    Task<ResultDto<TitleDto>> GetByCodeAsync(string code);
    Task<ResultDto<PagedResultDto<TitleDto>>> GetListAsync(TitleGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetTitlesSelectTwoList();
    Task<ResultDto<TitleDto>> CreateAsync(CreateTitleDto input);
    Task<ResultDto<TitleDto>> UpdateAsync(Guid id, UpdateTitleDto input);
    Task DeleteAsync(Guid id);
}

public class TitleDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public string Code { get; set; }
}

public class TitleGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

/// <summary>
/// Only Name is checked when saving; Code may be left blank.
/// </summary>
public class CreateTitleDto
{
    public string Name { get; set; }
    public string Code { get; set; }
}

public class UpdateTitleDto : CreateTitleDto
{
}
