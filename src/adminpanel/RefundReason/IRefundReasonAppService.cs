/*
 * Declares the refund-reason contract. Get, create, update and select options return plain DTOs
 * and lists rather than ResultDto wrappers, and only the paged list still uses ResultDto. The
 * implementation therefore reports failures on those members by throwing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel.RefundReason;

public interface IRefundReasonAppService : IApplicationService
{
    Task<RefundReasonDto> GetAsync(Guid id);
    Task<ResultDto<PagedResultDto<RefundReasonDto>>> GetListAsync(RefundReasonGetListDto input);
    Task<List<SelectTwoDto<Guid>>> GetSelectTwoListAsync();
    Task<RefundReasonDto> CreateAsync(CreateUpdateRefundReasonDto input);
    Task<RefundReasonDto> UpdateAsync(Guid id, CreateUpdateRefundReasonDto input);
    Task DeleteAsync(Guid id);
}

public class RefundReasonDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class RefundReasonGetListDto : PagedAndSortedResultRequestDto, IHasFilter
{
    public string Filter { get; set; }
}

public class CreateUpdateRefundReasonDto
{
    public string Name { get; set; }
}
