/*
 * Serves tag records under api/adminpanel/Tag by forwarding each action, unchanged, to an injected
 * ITagAppService, an interface the controller also implements. Get and GetList need the Tag
 * policy. Writes need the Create, Update or Delete policy. The select list needs only a signed-in
 * caller.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Tag;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/Tag")]
[ApiVersion("1.0")]
public class TagController : adminpanelController, ITagAppService
{
    private ITagAppService TagAppService;

    public TagController(ITagAppService tagAppService)
    {
        TagAppService = tagAppService;
    }

    /// <summary>
    /// Because of the :Guid constraint, a segment that is not a GUID, such as GetList, is not taken
    /// as an id.
    /// </summary>
    [Authorize("Adminpanel.Tag")]
    [HttpGet]
    [Route("{id:Guid}")]
    public async Task<ResultDto<TagDto>> GetAsync(Guid id)
    {
        return await TagAppService.GetAsync(id);
    }

    [Authorize("Adminpanel.Tag")]
    [HttpGet]
    [Route("GetList")]
    public async Task<ResultDto<PagedResultDto<TagDto>>> GetListAsync(TagGetListDto input)
    {
        return await TagAppService.GetListAsync(input);
    }

    /// <summary>
    /// This action needs only a signed-in caller. It returns the service task without awaiting it.
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("GetTagsSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetTagsSelectTwoList()
    {
        return TagAppService.GetTagsSelectTwoList();
    }

    /// <summary>
    /// With no Route attribute, this action answers POST on api/adminpanel/Tag itself.
    /// </summary>
    [Authorize("Adminpanel.Tag.Create")]
    [HttpPost]
    public async Task<ResultDto<TagDto>> CreateAsync(CreateTagDto input)
    {
        return await TagAppService.CreateAsync(input);
    }

    /// <summary>
    /// Update and Delete share the {id:Guid} template with Get, and the HTTP verb alone picks the
    /// action.
    /// </summary>
    [Authorize("Adminpanel.Tag.Update")]
    [HttpPut]
    [Route("{id:Guid}")]
    public async Task<ResultDto<TagDto>> UpdateAsync(Guid id, UpdateTagDto input)
    {
        return await TagAppService.UpdateAsync(id, input);
    }

    [Authorize("Adminpanel.Tag.Delete")]
    [HttpDelete]
    [Route("{id:Guid}")]
    public async Task DeleteAsync(Guid id)
    {
        await TagAppService.DeleteAsync(id);

    }
}
