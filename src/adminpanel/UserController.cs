/*
 * Publishes one read-only endpoint, GET api/adminpanel/user/GetAllSettingsAsync, which returns the
 * Setting list from the injected user service.
 */
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.adminpanel.User;
using gardenor.lims.CRUDOperation;
using gardenor.lims.Utility.Utility;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;

namespace gardenor.lims.adminpanel
{
    [Area("adminpanel")]
    [RemoteService(Name = "adminpanel")]
    [Route("api/adminpanel/user")]
    [ApiVersion("1.0")]
    public class UserController : adminpanelController, IUserAppService
    {
        private readonly IUserAppService UserAppService;

        public UserController(IUserAppService userAppService)
        {
            UserAppService = userAppService;
        }

        [HttpGet("GetAllSettingsAsync")]
        public Task<List<Setting>> GetAllSettingsAsync()
        {
            // The service's task is returned without await, so its result and any exception pass
            // straight through.
            return UserAppService.GetAllSettingsAsync();
        }
    }
}
