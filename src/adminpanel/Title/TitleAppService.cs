/*
 * Title entity and its service: the CRUD base supplies the standard members, while the code lookup
 * and the select list are thin calls to its protected helpers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Title;

public class Title : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }
}

public class TitleAppService : CrudOperationAppService<Title, TitleDto, CreateTitleDto, UpdateTitleDto, TitleGetListDto>, ITitleAppService
{
    public TitleAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// EF Core keeps C# null semantics here, so a null code finds a title whose Code is null.
    /// </summary>
    public Task<ResultDto<TitleDto>> GetByCodeAsync(string code) => FindOneAsync(t => t.Code == code);

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetTitlesSelectTwoList() => ToSelectTwoListAsync();
}
