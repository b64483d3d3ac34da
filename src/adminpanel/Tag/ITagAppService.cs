/*
 * Contract and DTOs for managing tags: lookup by id, a paged list filtered on name, a select-box
 * list, create, update and delete, with all but delete returning ResultDto.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Tag;

public interface ITagAppService : IApplicationService
{
    Task<ResultDto<TagDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<TagDto>>> GetListAsync(TagGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetTagsSelectTwoList();
    Task<ResultDto<TagDto>> CreateAsync(CreateTagDto input);
    Task<ResultDto<TagDto>> UpdateAsync(Guid id, UpdateTagDto input);
    Task DeleteAsync(Guid id);
}

public class TagDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class TagGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreateTagDto
{
    public string Name { get; set; }
}

/// <summary>
/// Update accepts exactly the create fields, so Name is the only editable value.
/// </summary>
public class UpdateTagDto : CreateTagDto
{
}
