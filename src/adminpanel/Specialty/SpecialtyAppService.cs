/*
 * Specialty entity and its service: the generic CRUD base supplies the get, list, create, update
 * and delete members of ISpecialtyAppService, and the select-box list gives every specialty's id
 * and name, sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.adminpanel.Specialty;

public class Specialty : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}

public class SpecialtyAppService : CrudOperationAppService<Specialty, SpecialtyDto, CreateSpecialtyDto, UpdateSpecialtyDto, SpecialtyGetListDto>, ISpecialtyAppService
{
    public SpecialtyAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetSpecialtiesSelectTwoListAsync() => ToSelectTwoListAsync();
}
