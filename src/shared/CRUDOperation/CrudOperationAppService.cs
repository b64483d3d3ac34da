/*
 * Generic base for name-bearing lookup entities: it reads and writes TEntity through the given EF
 * Core context, copies between entity and DTO with the reflection ObjectMapper, and wraps results
 * in ResultDto so a missing row is a failed result, except on delete, which throws. Create and
 * update both end in SaveAsync, which requires a non-blank Name. Paging and AutoComplete turn
 * queries into paged results and select-box pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.Utility.Utility;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace gardenor.lims.CRUDOperation;

/// <summary>
/// Every entity needs a Guid key and a Name; filtering, default sorting, select lists and the save
/// check all use Name.
/// </summary>
public interface ICrudEntity
{
    Guid Id { get; set; }
    string Name { get; set; }
}

public interface IHasFilter
{
    string Filter { get; }
}

public abstract class CrudOperationAppService<TEntity, TEntityDto, TCreateInput, TUpdateInput, TGetListInput> : ITransientDependency
    where TEntity : class, ICrudEntity, new()
    where TEntityDto : new()
    where TGetListInput : PagedAndSortedResultRequestDto, IHasFilter
{
    protected CrudOperationAppService(DbContext dbContext)
    {
        DbContext = dbContext;
    }

    protected DbContext DbContext { get; }
    protected DbSet<TEntity> Entities => DbContext.Set<TEntity>();
    protected string NotFoundMessage => typeof(TEntity).Name + " was not found";

    public virtual async Task<ResultDto<TEntityDto>> GetAsync(Guid id)
    {
        // FindAsync checks entities the context already tracks before querying by key.
        var entity = await Entities.FindAsync(id);
        return entity == null ? ResultDto<TEntityDto>.Fail(NotFoundMessage) : ResultDto<TEntityDto>.Ok(MapToDto(entity));
    }

    /// <summary>
    /// The filter runs before paging so TotalCount counts every match; rows are read untracked, as
    /// they are only mapped to DTOs.
    /// </summary>
    public virtual async Task<ResultDto<PagedResultDto<TEntityDto>>> GetListAsync(TGetListInput input) =>
        ResultDto<PagedResultDto<TEntityDto>>.Ok(await Paging.ToPagedResultAsync(ApplyFilter(Entities.AsNoTracking(), input), input, "Name", MapToDto));

    public virtual Task<ResultDto<TEntityDto>> CreateAsync(TCreateInput input)
    {
        // Input properties copy onto a new entity by name and type; the Id set next replaces any
        // Id the input carried.
        var entity = ObjectMapper.Map(input, new TEntity());
        entity.Id = Guid.NewGuid();
        return SaveAsync(entity, true);
    }

    public virtual async Task<ResultDto<TEntityDto>> UpdateAsync(Guid id, TUpdateInput input)
    {
        var entity = await Entities.FindAsync(id);
        if (entity == null)
        {
            return ResultDto<TEntityDto>.Fail(NotFoundMessage);
        }

        // FindAsync left the entity tracked, so change tracking saves these values; resetting Id
        // stops an input with an Id property from changing the key.
        ObjectMapper.Map(input, entity);
        entity.Id = id;
        return await SaveAsync(entity, false);
    }

    public virtual async Task DeleteAsync(Guid id)
    {
        // A missing id throws UserFriendlyException here instead of returning a failed result.
        Entities.Remove(await FindOrThrowAsync(id));
        await DbContext.SaveChangesAsync();
    }

    /// <summary>
    /// A blank filter leaves the query as is; otherwise filter "lab" matches any Name containing
    /// lab, and % or _ in the filter act as LIKE wildcards.
    /// </summary>
    protected virtual IQueryable<TEntity> ApplyFilter(IQueryable<TEntity> query, TGetListInput input) =>
        string.IsNullOrWhiteSpace(input.Filter) ? query : query.Where(e => EF.Functions.Like(e.Name, "%" + input.Filter + "%"));

    protected virtual TEntityDto MapToDto(TEntity entity) => ObjectMapper.Map(entity, new TEntityDto());

    protected virtual async Task<ResultDto<TEntityDto>> SaveAsync(TEntity entity, bool isNew)
    {
        if (string.IsNullOrWhiteSpace(entity.Name))
        {
            return ResultDto<TEntityDto>.Fail("Name is required");
        }

        if (isNew)
        {
            Entities.Add(entity);
        }

        await DbContext.SaveChangesAsync();
        return ResultDto<TEntityDto>.Ok(MapToDto(entity));
    }

    protected async Task<ResultDto<TEntityDto>> FindOneAsync(Expression<Func<TEntity, bool>> predicate)
    {
        // The query has no ordering, so with several matches which one comes back is up to the
        // database.
        var entity = await Entities.FirstOrDefaultAsync(predicate);
        return entity == null ? ResultDto<TEntityDto>.Fail(NotFoundMessage) : ResultDto<TEntityDto>.Ok(MapToDto(entity));
    }

    protected async Task<TEntity> FindOrThrowAsync(Guid id) =>
        await Entities.FindAsync(id) ?? throw new UserFriendlyException(NotFoundMessage);

    /// <summary>
    /// A null filter means every row; results are sorted by Name and projected in the query to Id
    /// and Text pairs.
    /// </summary>
    protected async Task<ResultDto<List<SelectTwoDto<Guid>>>> ToSelectTwoListAsync(Expression<Func<TEntity, bool>> filter = null) =>
        ResultDto<List<SelectTwoDto<Guid>>>.Ok(await Entities.Where(filter ?? (e => true)).OrderBy(e => e.Name)
            .Select(e => new SelectTwoDto<Guid> { Id = e.Id, Text = e.Name }).ToListAsync());

    protected async Task<ResultDto<T>> MapForUpdateAsync<T>(Guid id) where T : new()
    {
        var entity = await Entities.FindAsync(id);
        return entity == null ? ResultDto<T>.Fail(NotFoundMessage) : ResultDto<T>.Ok(ObjectMapper.Map(entity, new T()));
    }

    /// <summary>
    /// A null or empty term matches everything; only the first ten name-sorted matches are
    /// returned, with a flag for more.
    /// </summary>
    protected async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetAutoCompleteAsync(string term) =>
        ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>.Ok(await AutoComplete.ToPageAsync(
            Entities.Where(e => string.IsNullOrEmpty(term) || EF.Functions.Like(e.Name, "%" + term + "%")).OrderBy(e => e.Name),
            e => new SelectTwoDto<Guid> { Id = e.Id, Text = e.Name }));
}

public static class Paging
{
    /// <summary>
    /// Sorting is a Dynamic LINQ string such as "Name desc", falling back to defaultSorting; an
    /// unknown property name makes parsing throw.
    /// </summary>
    public static async Task<PagedResultDto<TDto>> ToPagedResultAsync<T, TDto>(IQueryable<T> query, PagedAndSortedResultRequestDto input, string defaultSorting, Func<T, TDto> map)
    {
        var items = await query.OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? defaultSorting : input.Sorting)
            .Skip(input.SkipCount).Take(input.MaxResultCount).ToListAsync();
        // Counting uses the unpaged query: 25 matches with SkipCount 20 and MaxResultCount 10 give
        // 5 items and TotalCount 25.
        return new PagedResultDto<TDto>(await query.LongCountAsync(), items.Select(map).ToList());
    }
}

public static class AutoComplete
{
    public const int PageSize = 10;

    public static async Task<PagedResultSelectDto<SelectTwoDto<Guid>>> ToPageAsync<T>(IQueryable<T> query, Func<T, SelectTwoDto<Guid>> map)
    {
        // One extra row is fetched only to learn whether more exist: 11 rows back give 10 results
        // and More true, 7 give 7 and false.
        var items = await query.Take(PageSize + 1).ToListAsync();
        return new PagedResultSelectDto<SelectTwoDto<Guid>>
        {
            Results = items.Take(PageSize).Select(map).ToList(),
            Pagination = new Pagination { More = items.Count > PageSize }
        };
    }
}
