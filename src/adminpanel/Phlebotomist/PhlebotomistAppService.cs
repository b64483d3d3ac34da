/*
 * Implements the phlebotomist contract on the generic CRUD base and adds a bulk insert and a query
 * for linked user ids. CreateManyAsync checks the whole batch before adding anything. It then
 * stages every new row and stores them with one SaveChangesAsync call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using System.Linq;
using gardenor.lims.Utility.Utility;
using Microsoft.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.Phlebotomist;

public class Phlebotomist : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid? UserId { get; set; }
}

public class PhlebotomistAppService : CrudOperationAppService<Phlebotomist, PhlebotomistDto, CreatePhlebotomistDto, CreatePhlebotomistDto, PhlebotomistGetListDto>, IPhlebotomistAppService
{
    public PhlebotomistAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    public async Task<ResultDto> CreateManyAsync(List<CreatePhlebotomistDto> input)
    {
        // The check runs before any entity is added, so a rejected batch leaves nothing staged.
        // The reported item number is one-based: a blank name in the third entry gives index 2,
        // and the message names item 3. An empty list passes, saves nothing and returns Ok.
        var emptyIndex = input.FindIndex(p => string.IsNullOrWhiteSpace(p.Name));
        if (emptyIndex >= 0)
        {
            return ResultDto.Fail("Name is required (item " + (emptyIndex + 1) + ")");
        }

        foreach (var item in input)
        {
            var phlebotomist = ObjectMapper.Map(item, new Phlebotomist());
            // The input has no id field, so each row gets a fresh Guid here.
            phlebotomist.Id = Guid.NewGuid();
            Entities.Add(phlebotomist);
        }

        await DbContext.SaveChangesAsync();
        return ResultDto.Ok();
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPhlebotomistForAutoCompleteAsync(string term) =>
        GetAutoCompleteAsync(term);

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetPhlebotomistSelectTwoListAsync() => ToSelectTwoListAsync();

    /// <summary>
    /// Rows without a user id are filtered out before .Value is read, so no null is unwrapped.
    /// </summary>
    public async Task<ResultDto<List<Guid>>> GetPhlebotomistUserIdListAsync() =>
        ResultDto<List<Guid>>.Ok(await Entities.Where(p => p.UserId != null).Select(p => p.UserId.Value).ToListAsync());
}
