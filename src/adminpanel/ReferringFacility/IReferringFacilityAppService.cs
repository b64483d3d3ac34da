/*
 * Declares the referring-facility contract across two namespaces. The main namespace holds the
 * interface, the output DTO and the list request, and the Args namespace holds the update input.
 * Creation takes ReferringFacilityDto itself, id included. Update takes
 * UpdateReferringFacilityArgs, with the id passed separately. Every member but DeleteAsync returns
 * a ResultDto.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using gardenor.lims.adminpanel.Args.ReferringFacility;

namespace gardenor.lims.adminpanel.ReferringFacility
{
    public interface IReferringFacilityAppService : IApplicationService
    {
        Task<ResultDto<ReferringFacilityDto>> GetAsync(Guid id);
        Task<ResultDto<PagedResultDto<ReferringFacilityDto>>> GetListAsync(GetListReferringFacilityDto input);
        Task<ResultDto<List<SelectTwoDto<Guid>>>> GetReferringFacilitySelectTwoListAsync();
        Task<ResultDto<ReferringFacilityDto>> CreateAsync(ReferringFacilityDto input);
        Task<ResultDto<ReferringFacilityDto>> UpdateAsync(Guid id, UpdateReferringFacilityArgs input);
        Task DeleteAsync(Guid id);
    }

    public class ReferringFacilityDto : EntityDto<Guid>
    {
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so a facility can be saved without a region id.
        /// </summary>
        public Guid? RegionId { get; set; }
    }

    public class GetListReferringFacilityDto : PagedAndSortedResultRequestDto, IHasFilter
    {
        public string Filter { get; set; }
    }
}

namespace gardenor.lims.adminpanel.Args.ReferringFacility
{
    public class UpdateReferringFacilityArgs
    {
        public string Name { get; set; }
        public Guid? RegionId { get; set; }
    }
}
