/*
 * Serves title records over HTTP under api/adminpanel/Title, forwarding every action to the
 * injected title service and returning its result unchanged. Reading by id, by code or as a paged
 * list requires the Adminpanel.Title policy, while create, update and delete each require their
 * own policy. The select list needs only an authenticated user. Every action except delete returns
 * the service's ResultDto wrapper; delete returns nothing.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.adminpanel.Title;
using gardenor.lims.CRUDOperation;
using gardenor.lims.Utility.Utility;
using Volo.Abp.Application.Dtos;

using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Services;

namespace gardenor.lims.adminpanel
{
    [Authorize]
    [Area("adminpanel")]
    [RemoteService(Name = "adminpanel")]
    [Route("api/adminpanel/Title")]
    [ApiVersion("1.0")]
    public class TitleController : adminpanelController, ITitleAppService
    {
        private ITitleAppService TitleAppService;
        public TitleController(ITitleAppService titleAppService)
        {
            TitleAppService = titleAppService;
        }

        [Authorize("Adminpanel.Title")]
        [HttpGet("{id:Guid}")]
        public async Task<ResultDto<TitleDto>> GetAsync(Guid id)
        {
            return await TitleAppService.GetAsync(id);
        }
        
        [Authorize("Adminpanel.Title")]
        [HttpGet("ByCode/{code}")]
        public async Task<ResultDto<TitleDto>> GetByCodeAsync(string code)
        {
            return await TitleAppService.GetByCodeAsync(code);
        }

        [Authorize("Adminpanel.Title")]
        [HttpGet("GetList")]
        public async Task<ResultDto<PagedResultDto<TitleDto>>> GetListAsync(TitleGetListDto input)
        {
            return await TitleAppService.GetListAsync(input);
        }

        /// <summary>
        /// Only the plain Authorize applies here, so any signed-in user can fetch this list without
        /// the Adminpanel.Title policy.
        /// </summary>
        [Authorize]
        [HttpGet("GetTitlesSelectTwoList")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetTitlesSelectTwoList()
        {
            // The service's task is returned without await, so its result and any exception pass
            // through directly.
            return TitleAppService.GetTitlesSelectTwoList();
        }

        [Authorize("Adminpanel.Title.Create")]
        [HttpPost]
        public async Task<ResultDto<TitleDto>> CreateAsync(CreateTitleDto input)
        {
            return await TitleAppService.CreateAsync(input);
        }

        [Authorize("Adminpanel.Title.Update")]
        [HttpPut("{id:Guid}")]
        public async Task<ResultDto<TitleDto>> UpdateAsync(Guid id, UpdateTitleDto input)
        {
            return await TitleAppService.UpdateAsync(id, input);
        }

        [Authorize("Adminpanel.Title.Delete")]
        [HttpDelete("{id:Guid}")]
        public async Task DeleteAsync(Guid id)
        {
            await TitleAppService.DeleteAsync(id);
        }
    }
}
