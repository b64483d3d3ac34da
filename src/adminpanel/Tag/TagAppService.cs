/*
 * Tag entity and its service: the generic CRUD base supplies the interface's standard members, and
 * the select list returns every tag's id and name, ordered by name, with no filter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Tag;

public class Tag : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}

public class TagAppService : CrudOperationAppService<Tag, TagDto, CreateTagDto, UpdateTagDto, TagGetListDto>, ITagAppService
{
    public TagAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetTagsSelectTwoList() => ToSelectTwoListAsync();
}
