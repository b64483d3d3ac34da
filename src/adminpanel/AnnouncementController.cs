/*
 * Publishes announcement operations under api/adminpanel/Announcement, each delegating to
 * IAnnouncementAppService with no logic of its own. There is no class-level Authorize, so each
 * action carries only the policy named on it, if any. Creation and update each come in two forms,
 * a plain one and a WithImage one, and each form has its own route.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Authorization;
using Asp.Versioning;
using gardenor.lims.adminpanel.Announcement;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel;

[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/Announcement")]
[ApiVersion("1.0")]
public class AnnouncementController : adminpanelController, IAnnouncementAppService
{
    private readonly IAnnouncementAppService AnnouncementAppService;
    public AnnouncementController(IAnnouncementAppService announcementAppService)
    {
        AnnouncementAppService = announcementAppService;
    }

    /// <summary>
    /// Requires the Adminpanel.Announcement policy, while the plain create below requires
    /// Adminpanel.Announcement.CreateAnnouncement.
    /// </summary>
    [Authorize("Adminpanel.Announcement")]
    [HttpPost("CreateAnnouncementWithImage")]
    public async Task<AnnouncementDto> CreateAnnouncementWithImageAsync(CreateAnnouncementDto input)
    {
        return await AnnouncementAppService.CreateAnnouncementWithImageAsync(input);
    }

    [Authorize("Adminpanel.Announcement.CreateAnnouncement")]
    [HttpPost("Create")]
    public async Task<AnnouncementDto> CreateAsync(CreateAnnouncementDto input)
    {
        // Appelle le service.
        return await AnnouncementAppService.CreateAsync(input);
    }

    /// <summary>
    /// With no route template, DELETE targets api/adminpanel/Announcement itself, and id is read
    /// from the query string, as in ?id=.
    /// </summary>
    [HttpDelete]
    public async Task DeleteAsync(Guid id)
    {
        await AnnouncementAppService.DeleteAsync(id);
    }

    [HttpGet("GetAnnouncementListForAutoComplete")]
    public async Task<PagedResultSelectDto<SelectTwoDto<Guid>>> GetAnnouncementListForAutoCompleteAsync(string term)
    {
        return await AnnouncementAppService.GetAnnouncementListForAutoCompleteAsync(term);
    }

    /// <summary>
    /// A GET on the base route with ?id= selects this action; GetList and the other GETs use their
    /// own path segments, so they do not clash with it.
    /// </summary>
    [HttpGet]
    public async Task<AnnouncementDto> GetAsync(Guid id)
    {
        return await AnnouncementAppService.GetAsync(id);
    }

    [HttpGet("GetList")]
    public async Task<PagedResultDto<AnnouncementDto>> GetListAsync(AnnouncementGetListDto input)
    {
        return await AnnouncementAppService.GetListAsync(input);
    }

    /// <summary>
    /// Returns an UpdateAnnouncementDto for an existing id, which is the same type that both update
    /// actions accept.
    /// </summary>
    [HttpGet("GetUpdateAnnouncementDto/{id}")]
    public async Task<UpdateAnnouncementDto> GetUpdateAnnouncementDtoAsync(Guid id)
    {
        return await AnnouncementAppService.GetUpdateAnnouncementDtoAsync(id);
    }

    [Authorize("Adminpanel.Announcement.EditAnnouncement")]
    [HttpPost("UpdateAnnouncementWithImage")]
    public async Task<AnnouncementDto> UpdateAnnouncementWithImageAsync(UpdateAnnouncementDto input)
    {
        return await AnnouncementAppService.UpdateAnnouncementWithImageAsync(input);
    }

    [HttpPut("Update/{id}")]
    public async Task<AnnouncementDto> UpdateAsync(Guid id, UpdateAnnouncementDto input)
    {
        return await AnnouncementAppService.UpdateAsync(id, input);
    }
}
