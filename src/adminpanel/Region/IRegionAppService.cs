/*
 * Declares the region contract in one namespace and its DTOs in RegionP, which the interface file
 * imports. Each region carries a non-nullable CityId. Besides the usual operations, the contract
 * offers a lookup by name and select options limited to one city. UpdateRegionDto adds nothing to
 * CreateRegionDto, so both inputs carry the same fields.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.RegionP;

namespace gardenor.lims.adminpanel.Region
{
    public interface IRegionAppService : IApplicationService
    {
        Task<ResultDto<RegionDto>> GetAsync(Guid id);
        Task<ResultDto<RegionDto>> GetRegionByNameAsync(string name);
        Task<ResultDto<PagedResultDto<RegionDto>>> GetListAsync(RegionGetListDto input);
        Task<ResultDto<RegionDto>> CreateAsync(CreateRegionDto input);
        Task<ResultDto<List<SelectTwoDto<Guid>>>> GetRegionsSelectTwoListByCityIdAsync(Guid cityId);
        Task<ResultDto<RegionDto>> UpdateAsync(Guid id, UpdateRegionDto input);
        Task DeleteAsync(Guid id);
    }
}

namespace gardenor.lims.adminpanel.RegionP
{
    public class RegionDto : EntityDto<Guid>
    {
        public string Name { get; set; }
        public Guid CityId { get; set; }
    }

    public class RegionGetListDto : PagedAndSortedResultRequestDto, IHasFilter
    {
        public string Filter { get; set; }
    }

    public class CreateRegionDto
    {
        public string Name { get; set; }
        public Guid CityId { get; set; }
    }

    public class UpdateRegionDto : CreateRegionDto
    {
    }
}
