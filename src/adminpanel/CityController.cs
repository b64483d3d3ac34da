/*
 * Exposes city administration under api/adminpanel/City by implementing ICityAppService and
 * forwarding each call unchanged to the injected service, so results and errors are exactly those
 * of the service. Reading, creating, updating and deleting each carry their own Adminpanel.City
 * policy on top of the class-level authentication requirement.
 */
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;

namespace gardenor.lims.adminpanel;

[Authorize]
[Area("adminpanel")]
[RemoteService(Name = "adminpanel")]
[Route("api/adminpanel/City")]
[ApiVersion("1.0")]
public class CityController : adminpanelController, City.ICityAppService
{
    private City.ICityAppService CityAppService;

    public CityController(City.ICityAppService cityAppService)
    {
        CityAppService = cityAppService;
    }


    [Authorize("Adminpanel.City")]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<City.CityDto>> GetAsync(Guid id)
    {
        return await CityAppService.GetAsync(id);
    }


    [Authorize("Adminpanel.City")]
    [HttpGet("GetList")]
    public async Task<ResultDto<Volo.Abp.Application.Dtos.PagedResultDto<City.CityDto>>> GetListAsync(City.CityGetListDto input)
    {
        return await CityAppService.GetListAsync(input);
    }


    /// <summary>
    /// Only authentication is required here, so any signed-in user can fetch a state's cities for a
    /// select list without holding the City read policy.
    /// </summary>
    [Authorize]
    [HttpGet("GetCitiesSelectTwoListByStateId")]
    public async Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid stateId)
    {
        return await CityAppService.GetCitiesSelectTwoListByStateIdAsync(stateId);
    }


    [Authorize("Adminpanel.City.Create")]
    [HttpPost]
    public async Task<ResultDto<City.CityDto>> CreateAsync(City.CreateCityDto input)
    {
        return await CityAppService.CreateAsync(input);
    }


    [Authorize("Adminpanel.City.Update")]
    [HttpPut("{id:Guid}")]
    public async Task<ResultDto<City.CityDto>> UpdateAsync(Guid id, City.UpdateCityDto input)
    {
        return await CityAppService.UpdateAsync(id, input);
    }


    /// <summary>
    /// Delete returns a bare Task, so success carries no ResultDto payload and failure surfaces
    /// only as an exception.
    /// </summary>
    [Authorize("Adminpanel.City.Delete")]
    [HttpDelete("{id:Guid}")]
    public async Task DeleteAsync(Guid id)
    {
        await CityAppService.DeleteAsync(id);
    }

}
