/*
 * Exposes country administration under api/adminpanel/Country by implementing ICountryAppService
 * and forwarding each call unchanged to the injected service. Reading, creating, updating and
 * deleting each require a matching Adminpanel.Country policy in addition to the class-level
 * authentication requirement.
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
[Route("api/adminpanel/Country")]
[ApiVersion("1.0")]
public class CountryController : adminpanelController, Country.ICountryAppService
{
    private Country.ICountryAppService CountryAppService;

    public CountryController(Country.ICountryAppService countryAppService)
    {
        CountryAppService = countryAppService;
    }



    [Authorize("Adminpanel.Country")]
    [HttpGet("{id:Guid}")]
    public async Task<ResultDto<Country.CountryDto>> GetAsync(Guid id)
    {
        return await CountryAppService.GetAsync(id);
    }


    [Authorize("Adminpanel.Country")]
    [HttpGet("GetList")]
    public async Task<ResultDto<Volo.Abp.Application.Dtos.PagedResultDto<Country.CountryDto>>> GetListAsync(Country.CountryGetListDto input)
    {
        return await CountryAppService.GetListAsync(input);
    }


    /// <summary>
    /// Unlike the other actions, this one is not async and hands back the service's task directly.
    /// The result and any fault are the same as awaiting it, and only authentication is required,
    /// so any signed-in user may call it.
    /// </summary>
    [Authorize]
    [HttpGet("GetCountriesSelectTwoList")]
    public Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetCountriesSelectTwoList()
    {
        return CountryAppService.GetCountriesSelectTwoList();
    }


    [Authorize("Adminpanel.Country.Create")]
    [HttpPost]
    public async Task<ResultDto<Country.CountryDto>> CreateAsync(Country.CreateCountryDto input)
    {
        return await CountryAppService.CreateAsync(input);
    }


    [Authorize("Adminpanel.Country.Update")]
    [HttpPut("{id:Guid}")]
    public async Task<ResultDto<Country.CountryDto>> UpdateAsync(Guid id, Country.UpdateCountryDto input)
    {
        return await CountryAppService.UpdateAsync(id, input);
    }


    /// <summary>
    /// The {id:Guid} constraint rejects segments that are not Guids at routing, before the service
    /// sees them. Success returns no ResultDto payload.
    /// </summary>
    [Authorize("Adminpanel.Country.Delete")]
    [HttpDelete("{id:Guid}")]
    public async Task DeleteAsync(Guid id)
    {
        await CountryAppService.DeleteAsync(id);
    }

}
