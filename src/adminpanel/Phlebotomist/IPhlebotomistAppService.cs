/*
 * Declares the phlebotomist service contract: single and paged reads, single and bulk creation,
 * deletion, two picker-style lookups and a list of linked user ids. There is no update operation.
 * Creation uses one input type that carries a name and an optional user id. Every member but
 * DeleteAsync returns a ResultDto.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Phlebotomist;

public interface IPhlebotomistAppService : IApplicationService
{
    Task<ResultDto<PhlebotomistDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<PhlebotomistDto>>> GetListAsync(PhlebotomistGetListDto input);
    Task<ResultDto<PhlebotomistDto>> CreateAsync(CreatePhlebotomistDto input);
    Task<ResultDto> CreateManyAsync(List<CreatePhlebotomistDto> input);
    Task DeleteAsync(Guid id);
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPhlebotomistForAutoCompleteAsync(string term);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetPhlebotomistSelectTwoListAsync();
    Task<ResultDto<List<Guid>>> GetPhlebotomistUserIdListAsync();
}

public class PhlebotomistDto : EntityDto<Guid>
{
    public string Name { get; set; }
    /// <summary>
    /// Nullable, so a phlebotomist can be stored without a user id.
    /// </summary>
    public Guid? UserId { get; set; }
}

public class PhlebotomistGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreatePhlebotomistDto
{
    public string Name { get; set; }
    public Guid? UserId { get; set; }
}
