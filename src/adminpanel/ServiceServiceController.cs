/*
 * Serves service records under api/adminpanel/Service by forwarding each action, unchanged, to an
 * injected IServiceServiceAppService, which the controller also implements. Lookups by id, code or
 * a list of ids and the paged list need the Service policy, and writes need the Create, Update or
 * Delete policy. The select list, the term-based autocomplete searches, the profile check and the
 * parent-id lookup need only a signed-in caller. Unlike the plain Task deletes in the other
 * controllers, DeleteAsync here returns a ResultDto.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Service;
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
[Route("api/adminpanel/Service")]
[ApiVersion("1.0")]
public class ServiceServiceController : adminpanelController, IServiceServiceAppService
{
    private IServiceServiceAppService ServiceAppService;

    public ServiceServiceController(IServiceServiceAppService serviceAppService)
    {
        ServiceAppService = serviceAppService;
    }

    [Authorize("Adminpanel.Service")]
    [HttpGet]
    [Route("{id:Guid}")]
    public async Task<ResultDto<ServiceDto>> GetAsync(Guid id)
    {
        return await ServiceAppService.GetAsync(id);
    }

    /// <summary>
    /// code binds from the query string, e.g. GetByCode?code=ABC. The code is not in the route.
    /// </summary>
    [Authorize("Adminpanel.Service")]
    [HttpGet]
    [Route("GetByCode")]
    public async Task<ResultDto<ServiceDto>> GetByCodeAsync(string code)
    {
        return await ServiceAppService.GetByCodeAsync(code);
    }

    [Authorize("Adminpanel.Service")]
    [HttpGet]
    [Route("GetList")]
    public async Task<ResultDto<PagedResultDto<ServiceDto>>> GetListAsync(ServiceGetListDto input)
    {
        return await ServiceAppService.GetListAsync(input);
    }

    [Authorize]
    [HttpGet]
    [Route("GetServicesSelectTwoList")]
    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServicesSelectTwoListAsync()
    {
        return await ServiceAppService.GetServicesSelectTwoListAsync();
    }

    /// <summary>
    /// term comes from the query string. The service builds the paged select result, and this
    /// method only passes the term along.
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("GetNotProfileServicesForAutoComplete")]
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetNotProfileServicesForAutoCompleteAsync(string term)
    {
        return await ServiceAppService.GetNotProfileServicesForAutoCompleteAsync(term);
    }

    /// <summary>
    /// serviceId binds from the query string, and the bool in the ResultDto comes from the service.
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("CheckIfServiceCanBeProfile")]
    public async Task<ResultDto<bool>> CheckIfServiceCanBeProfileAsync(Guid serviceId)
    {
        return await ServiceAppService.CheckIfServiceCanBeProfileAsync(serviceId);
    }

    [Authorize]
    [HttpGet]
    [Route("GetServicesForAutoComplete")]
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetServicesForAutoCompleteAsync(string term)
    {
        return await ServiceAppService.GetServicesForAutoCompleteAsync(term);
    }

    /// <summary>
    /// isMigrator binds from the request and is false when the request leaves it out. It is passed
    /// through as given.
    /// </summary>
    [Authorize("Adminpanel.Service.Create")]
    [HttpPost]
    public async Task<ResultDto<ServiceDto>> CreateAsync(CreateUpdateServiceDto input, bool isMigrator = false)
    {
        return await ServiceAppService.CreateAsync(input, isMigrator);
    }

    /// <summary>
    /// This action is protected by the Create policy, not a separate one, so any caller who can
    /// create services can also call it.
    /// </summary>
    [Authorize("Adminpanel.Service.Create")]
    [HttpPost]
    [Route("TryEnsureExternalServiceMappingByCode")]
    public async Task<ResultDto<bool>> TryEnsureExternalServiceMappingByCodeAsync(string code)
    {
        return await ServiceAppService.TryEnsureExternalServiceMappingByCodeAsync(code);
    }

    [Authorize("Adminpanel.Service.Update")]
    [HttpPut]
    [Route("{id:Guid}")]
    public async Task<ResultDto<ServiceDto>> UpdateAsync(Guid id, CreateUpdateServiceDto input)
    {
        return await ServiceAppService.UpdateAsync(id, input);
    }

    /// <summary>
    /// This action returns the service's ResultDto, so the caller receives the outcome of the
    /// delete as well as completion.
    /// </summary>
    [Authorize("Adminpanel.Service.Delete")]
    [HttpDelete]
    [Route("{id:Guid}")]
    public async Task<ResultDto> DeleteAsync(Guid id)
    {
        return await ServiceAppService.DeleteAsync(id);
    }
    [Authorize]
    [HttpGet]
    [Route("GetServiceNamesForAutoComplete")]
    public async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetServiceNamesForAutoCompleteAsync(string term)
    {
        return await ServiceAppService.GetServiceNamesForAutoCompleteAsync(term);
    }

    /// <summary>
    /// An array on a GET binds from repeated query keys. For example, ?ids=a&amp;ids=b gives two
    /// elements, and no ids key gives an empty array.
    /// </summary>
    [Authorize("Adminpanel.Service")]
    [HttpGet]
    [Route("GetServicesByIds")]
    public async Task<ResultDto<List<ServiceDto>>> GetServicesByIdsAsync(Guid[] ids)
    {
        return await ServiceAppService.GetServicesByIdsAsync(ids);
    }

    /// <summary>
    /// childServiceIds binds the same way as ids above. This action needs only a signed-in caller.
    /// </summary>
    [Authorize]
    [HttpGet]
    [Route("GetParentServiceIds")]
    public async Task<ResultDto<List<Guid>>> GetParentServiceIdsAsync(Guid[] childServiceIds)
    {
        return await ServiceAppService.GetParentServiceIdsAsync(childServiceIds);
    }
}
