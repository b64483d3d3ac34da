/*
 * Reads and writes booking settings at api/booking/settings by forwarding GET and PUT to
 * IBookingSettingsAppService.
 */
using System.Threading.Tasks;
using Asp.Versioning;
using gardenor.lims.adminpanel.Controllers;
using gardenor.lims.booking.Settings.Booking;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;

namespace gardenor.lims.booking;

/// <summary>
/// The lowercase settings segment still matches a request to api/booking/Settings, because ASP.NET
/// Core route matching ignores case.
/// </summary>
[Area("booking")]
[RemoteService(Name = "booking")]
[Route("api/booking/settings")]
[ApiVersion("1.0")]
public class SettingsController : adminpanelController, IBookingSettingsAppService
{
    /// <summary>
    /// Assigned once in the constructor and used by both actions.
    /// </summary>
    private readonly IBookingSettingsAppService BookingSettingsAppService;
    public SettingsController(IBookingSettingsAppService bookingSettingsAppService)
    {
        BookingSettingsAppService = bookingSettingsAppService;
    }

    [HttpGet]
    public async Task<BookingSettingDto> GetAsync()
    {
        return await BookingSettingsAppService
        .GetAsync();
    }

    [HttpPut]
    public async Task UpdateAsync(BookingSettingDto input)
    {
        await BookingSettingsAppService
        .UpdateAsync(input);
    }
}
