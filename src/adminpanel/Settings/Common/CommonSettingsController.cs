/*
 * Exposes common settings over HTTP at api/adminpanel/Settings/Common, passing each request
 * straight to the injected settings service: PUT hands over a CommonSettingDto and GET returns
 * one.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.CRUDOperation;
using gardenor.lims.Utility.Utility;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;

namespace gardenor.lims.adminpanel.Settings.Common
{
    [Area("adminpanel")]
    [RemoteService(Name = "adminpanel")]
    [Route("api/adminpanel/Settings/Common")]
    [ApiVersion("1.0")]
    public class CommonSettingsController : adminpanelController, ICommonSettingsAppService
    {
        /// <summary>
        /// The controller implements the same interface as this field, but it adds only routing and
        /// delegates all work here.
        /// </summary>
        private readonly ICommonSettingsAppService CommonSettingsAppService;

        public CommonSettingsController(ICommonSettingsAppService commonSettingsAppService)
        {
            CommonSettingsAppService = commonSettingsAppService;
        }

        [HttpPut]
        public async Task UpdateAsync(CommonSettingDto input)
        {
            await CommonSettingsAppService.UpdateAsync(input);
        }

        [HttpGet]
        public async Task<CommonSettingDto> GetAsync()
        {
            return await CommonSettingsAppService.GetAsync();
        }
    }
}
