/*
 * Declares the branch service contract and its DTOs across two namespaces, with the testing-unit
 * DTOs in a nested Branch.TestingUnit namespace. Link operations for HIS locations, testing units
 * and coverage plans return the parent BranchDto, while single-link reads return the link DTO.
 * Links are addressed two ways: by branch id plus external id for get and remove, and by the
 * link's own long id for update.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.Branch.TestingUnit;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.Branch
{
    public interface IBranchAppService : IApplicationService
    {
        Task<ResultDto<BranchDto>> GetAsync(Guid id);
        Task<ResultDto<PagedResultDto<BranchDto>>> GetListAsync(BranchGetListDto input);
        /// <summary>
        /// Passing true skips the Glab push; the default false pushes the new branch.
        /// </summary>
        Task<ResultDto<BranchDto>> CreateAsync(CreateBranchDto input, bool isMigrator = false);
        Task<ResultDto<BranchDto>> UpdateAsync(Guid id, UpdateBranchDto input);
        Task<ResultDto<bool>> IsDefaultBranchAsync(Guid branchId);
        /// <summary>
        /// Deactivate and Activate return a plain Task with no result object, unlike most members
        /// here.
        /// </summary>
        Task DeactivateBranchAsync(Guid id);
        Task ActivateBranchAsync(Guid id);
        /// <summary>
        /// The token is passed to the Glab calls and to loading the branch list.
        /// </summary>
        Task<ResultDto<BranchSyncSummaryDto>> SyncMissingBranchesToGlabAsync(CancellationToken cancellationToken = default);
        Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetBranchNamesForAutoCompleteAsync(string term);
        Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchesSelectTwoListAsync();
        Task<ResultDto<PagedResultDto<BranchHISLocationDto>>> GetBranchHISLocationsListAsync(GetBranchHISLocationsListDto input);
        Task<ResultDto<BranchHISLocationDto>> GetBranchHISLocationAsync(Guid branchId, long HISLocationId);
        Task<ResultDto<BranchDto>> CreateBranchHISLocationAsync(CreateUpdateBranchHISLocationsDto input);
        Task<ResultDto<BranchDto>> UpdateBranchHISLocationAsync(long id, CreateUpdateBranchHISLocationsDto input);
        Task<ResultDto<BranchDto>> RemoveBranchHISLocationAsync(Guid branchId, long HISLocationId);
        Task<ResultDto<List<BranchUserDto>>> GetBranchUsersAsync(Guid branchId);
        Task<ResultDto<PagedResultDto<BranchCoveragePlanSelectionDto>>> GetBranchCoveragePlanSelectionListAsync(BranchCoveragePlanGetListDto input);
        Task<ResultDto<List<BranchLinkedCoveragePlanDto>>> GetBranchCoveragePlansAsync(Guid branchId);
        Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchCoveragePlansSelectTwoListByProviderIdAsync(Guid branchId, Guid providerId);
        Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchInsuranceProvidersSelectTwoListAsync(Guid branchId);
        Task<ResultDto<BranchDto>> UpdateBranchCoveragePlansAsync(UpdateBranchCoveragePlansDto input);
        Task<ResultDto<PagedResultDto<BranchTestingUnitDto>>> GetBranchTestingUnitListAsync(BranchTestingUnitGetListDto input);
        Task<ResultDto<BranchTestingUnitDto>> GetBranchTestingUnitAsync(Guid branchId, long testingUnitId);
        Task<ResultDto<BranchDto>> CreateBranchTestingUnitAsync(CreateUpdateBranchTestingUnitDto input);
        Task<ResultDto<BranchDto>> UpdateBranchTestingUnitAsync(long id, CreateUpdateBranchTestingUnitDto input);
        Task<ResultDto<BranchDto>> RemoveBranchTestingUnitAsync(Guid branchId, long testingUnitId);
    }

    public class BranchDto : EntityDto<Guid>
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public bool IsDefault { get; set; }
        public bool IsActive { get; set; }
    }

    public class BranchGetListDto : PagedAndSortedResultRequestDto, IHasFilter
    {
        public string Filter { get; set; }
    }

    public class CreateBranchDto
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>
        /// Defaults to an empty list. On create and update this list replaces every existing user
        /// link, so an empty or null list clears them.
        /// </summary>
        public List<BranchUserDto> Users { get; set; } = new List<BranchUserDto>();
    }

    public class UpdateBranchDto : CreateBranchDto
    {
    }

    public class BranchUserDto
    {
        public Guid UserId { get; set; }
        public string UserName { get; set; }
    }

    /// <summary>
    /// Each branch raises exactly one of the three counters, so after a full run they add up to
    /// TotalCount.
    /// </summary>
    public class BranchSyncSummaryDto
    {
        public int TotalCount { get; set; }
        public int AlreadyInGlabCount { get; set; }
        public int CreatedCount { get; set; }
        public int FailedCount { get; set; }
    }

    public class BranchHISLocationDto
    {
        /// <summary>
        /// Id is the link row's key, used by the update method. HISLocationId is the external id,
        /// used with BranchId by get and remove.
        /// </summary>
        public long Id { get; set; }
        public Guid BranchId { get; set; }
        public long HISLocationId { get; set; }
        public string Name { get; set; }
    }

    public class GetBranchHISLocationsListDto : PagedAndSortedResultRequestDto
    {
        public Guid BranchId { get; set; }
    }

    public class CreateUpdateBranchHISLocationsDto
    {
        /// <summary>
        /// Selects the parent branch on create. On update it can point an existing link at a
        /// different branch.
        /// </summary>
        public Guid BranchId { get; set; }
        public long HISLocationId { get; set; }
        public string Name { get; set; }
    }

    public class BranchCoveragePlanGetListDto : PagedAndSortedResultRequestDto
    {
        public Guid BranchId { get; set; }
        public string Filter { get; set; }
    }

    public class BranchCoveragePlanSelectionDto
    {
        public Guid CoveragePlanId { get; set; }
        public string Name { get; set; }
        public string ProviderName { get; set; }
        /// <summary>
        /// True when a link row exists between this plan and the branch in the request.
        /// </summary>
        public bool IsSelected { get; set; }
    }

    public class BranchLinkedCoveragePlanDto
    {
        public Guid CoveragePlanId { get; set; }
        public string Name { get; set; }
        public Guid ProviderId { get; set; }
        public string ProviderName { get; set; }
    }

    public class UpdateBranchCoveragePlansDto
    {
        public Guid BranchId { get; set; }
        /// <summary>
        /// The complete desired set for the branch. Omitted plans are unlinked and repeated ids
        /// collapse to one link.
        /// </summary>
        public List<Guid> CoveragePlanIds { get; set; } = new List<Guid>();
    }
}

namespace gardenor.lims.adminpanel.Branch.TestingUnit
{
    public class BranchTestingUnitDto
    {
        /// <summary>
        /// The link row's own key, distinct from the external TestingUnitId.
        /// </summary>
        public long Id { get; set; }
        public Guid BranchId { get; set; }
        public long TestingUnitId { get; set; }
        public string Name { get; set; }
    }

    public class BranchTestingUnitGetListDto : PagedAndSortedResultRequestDto
    {
        public Guid BranchId { get; set; }
    }

    public class CreateUpdateBranchTestingUnitDto
    {
        /// <summary>
        /// Selects the parent on create and can re-point an existing link on update.
        /// </summary>
        public Guid BranchId { get; set; }
        public long TestingUnitId { get; set; }
        public string Name { get; set; }
    }
}
