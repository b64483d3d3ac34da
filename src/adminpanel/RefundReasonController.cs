/*
 * Maps refund reason lookups, listing, a select list and create, update and delete onto HTTP by
 * forwarding each call to an injected IRefundReasonAppService, an interface the controller also
 * implements. Get, the select list, Create and Update return bare DTOs, and only GetList wraps its
 * page in a ResultDto. Each action passes its arguments and return value through without change.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.RefundReason;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/RefundReason")]
[ApiVersion("1.0")]
public class RefundReasonController: adminpanelController, IRefundReasonAppService
{
    private IRefundReasonAppService _RefundReasonAppService;

    public RefundReasonController(IRefundReasonAppService RefundReasonAppService)
    {
        _RefundReasonAppService = RefundReasonAppService;
    }

    [Authorize("Adminpanel.RefundReason")]
    [HttpGet]
    [Route("{id:Guid}")]
    public Task<RefundReasonDto> GetAsync(Guid id)
    {
        return _RefundReasonAppService.GetAsync(id);
    }

    [Authorize("Adminpanel.RefundReason")]
    [HttpGet]
    [Route("GetList")]
    public Task<ResultDto<PagedResultDto<RefundReasonDto>>> GetListAsync(RefundReasonGetListDto input)
    {
        return _RefundReasonAppService.GetListAsync(input);
    }

    /// <summary>
    /// This method has no policy of its own, so only the class-level Authorize applies and any
    /// signed-in caller may use it.
    /// </summary>
    [HttpGet]
    [Route("GetSelectTwoListAsync")] 
    public Task<List<SelectTwoDto<Guid>>> GetSelectTwoListAsync()
    {
        return _RefundReasonAppService.GetSelectTwoListAsync();
    }
    
    /// <summary>
    /// With no Route attribute, this action answers POST on the class route itself,
    /// api/adminpanel/RefundReason.
    /// </summary>
    [Authorize("Adminpanel.RefundReason.Create")]
    [HttpPost]
    public Task<RefundReasonDto> CreateAsync(CreateUpdateRefundReasonDto input)
    {
        return _RefundReasonAppService.CreateAsync(input);
    }

    /// <summary>
    /// Update and Delete use the same {id:Guid} template as Get. The HTTP verb alone decides which
    /// action runs.
    /// </summary>
    [Authorize("Adminpanel.RefundReason.Update")]
    [HttpPut]
    [Route("{id:Guid}")]
    public Task<RefundReasonDto> UpdateAsync(Guid id, CreateUpdateRefundReasonDto input)
    {
        return _RefundReasonAppService.UpdateAsync(id, input);
    }

    [Authorize("Adminpanel.RefundReason.Delete")]
    [HttpDelete]
    [Route("{id:Guid}")]
    public Task DeleteAsync(Guid id)
    {
        return _RefundReasonAppService.DeleteAsync(id);
    }
}
