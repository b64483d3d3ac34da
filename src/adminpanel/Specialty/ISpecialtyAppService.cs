/*
 * Contract and DTOs for managing specialties: lookup by id, a paged filtered list, an id-and-text
 * list for select boxes, create, update and delete. All but delete wrap their data in ResultDto,
 * and update takes the same Name-only shape as create.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Specialty;

public interface ISpecialtyAppService : IApplicationService
{
    Task<ResultDto<SpecialtyDto>> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<SpecialtyDto>>> GetListAsync(SpecialtyGetListDto input);
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetSpecialtiesSelectTwoListAsync();
    Task<ResultDto<SpecialtyDto>> CreateAsync(CreateSpecialtyDto input);
    Task<ResultDto<SpecialtyDto>> UpdateAsync(Guid id, UpdateSpecialtyDto input);
    Task DeleteAsync(Guid id);
}

public class SpecialtyDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

/// <summary>
/// Through IHasFilter the shared CRUD base matches Filter anywhere inside Name.
/// </summary>
public class SpecialtyGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreateSpecialtyDto
{
    public string Name { get; set; }
}

public class UpdateSpecialtyDto : CreateSpecialtyDto
{
}
