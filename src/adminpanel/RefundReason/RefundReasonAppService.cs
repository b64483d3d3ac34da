/*
 * Adapts the generic CRUD base to the refund-reason contract. New methods hide the base get,
 * create and update and unwrap the ResultDto those return. Get uses FindOrThrowAsync for the
 * missing case. A failed create or update is turned into a UserFriendlyException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using Volo.Abp;

namespace gardenor.lims.adminpanel.RefundReason;

public class RefundReason : ICrudEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}

public class RefundReasonAppService : CrudOperationAppService<RefundReason, RefundReasonDto, CreateUpdateRefundReasonDto, CreateUpdateRefundReasonDto, RefundReasonGetListDto>, IRefundReasonAppService
{
    public RefundReasonAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }

    public new async Task<RefundReasonDto> GetAsync(Guid id) => MapToDto(await FindOrThrowAsync(id));

    public new async Task<RefundReasonDto> CreateAsync(CreateUpdateRefundReasonDto input) => DataOrThrow(await base.CreateAsync(input));

    public new async Task<RefundReasonDto> UpdateAsync(Guid id, CreateUpdateRefundReasonDto input) => DataOrThrow(await base.UpdateAsync(id, input));

    public async Task<List<SelectTwoDto<Guid>>> GetSelectTwoListAsync() => (await ToSelectTwoListAsync()).Data;

    /// <summary>
    /// Shared by create and update. It returns the payload of a successful result and otherwise
    /// throws, carrying the base's message to the caller as a user-facing error.
    /// </summary>
    private static RefundReasonDto DataOrThrow(ResultDto<RefundReasonDto> result) =>
        result.Success ? result.Data : throw new UserFriendlyException(result.Message);
}
