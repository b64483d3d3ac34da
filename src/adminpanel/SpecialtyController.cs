/*
 * Serves specialty records under api/adminpanel/Specialty by forwarding each action to an injected
 * ISpecialtyAppService, an interface the controller also implements. Get and GetList need the
 * Specialty policy. Create, Update and Delete each need their own policy. The select list needs
 * only a signed-in caller.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Specialty;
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
[Route("api/adminpanel/Specialty")]
[ApiVersion("1.0")]
public class SpecialtyController: adminpanelController, ISpecialtyAppService
{
    private ISpecialtyAppService SpecialtyAppService;

    /// <summary>
    /// The parameter name differs from the field name, but the same instance is stored and used by
    /// every action.
    /// </summary>
    public SpecialtyController(ISpecialtyAppService doctorSpecialtyAppService)
    {
        SpecialtyAppService = doctorSpecialtyAppService;
    }

    /// <summary>
    /// Because of the :Guid constraint, literal paths like GetList never match this template as an
    /// id.
    /// </summary>
    [Authorize("Adminpanel.Specialty")]
    [HttpGet]
    [Route("{id:Guid}")]
    public async Task<ResultDto<SpecialtyDto>> GetAsync(Guid id)
    {
        return await SpecialtyAppService.GetAsync(id);
    }

    [Authorize("Adminpanel.Specialty")]
    [HttpGet]
    [Route("GetList")]
    public async Task<ResultDto<PagedResultDto<SpecialtyDto>>> GetListAsync(SpecialtyGetListDto input)
    {
        return await SpecialtyAppService.GetListAsync(input);
    }

    /// <summary>
    /// This action returns the service task directly instead of awaiting it. MVC receives the same
    /// result either way.
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("GetSpecialtiesSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetSpecialtiesSelectTwoListAsync()
    {
        return SpecialtyAppService.GetSpecialtiesSelectTwoListAsync();
    }

    /// <summary>
    /// With no Route attribute, this action answers POST on the class route.
    /// </summary>
    [Authorize("Adminpanel.Specialty.Create")]
    [HttpPost]
    public async Task<ResultDto<SpecialtyDto>> CreateAsync(CreateSpecialtyDto input)
    {
        return await SpecialtyAppService.CreateAsync(input);
    }

    /// <summary>
    /// Update and Delete share {id:Guid} with Get, and only the HTTP verb tells them apart.
    /// </summary>
    [Authorize("Adminpanel.Specialty.Update")]
    [HttpPut]
    [Route("{id:Guid}")]
    public async Task<ResultDto<SpecialtyDto>> UpdateAsync(Guid id, UpdateSpecialtyDto input)
    {
        return await SpecialtyAppService.UpdateAsync(id, input);
    }

    [Authorize("Adminpanel.Specialty.Delete")]
    [HttpDelete]
    [Route("{id:Guid}")]
    public async Task DeleteAsync(Guid id)
    {
        await SpecialtyAppService.DeleteAsync(id);
    }
}
