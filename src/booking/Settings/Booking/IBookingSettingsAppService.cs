/*
 * Contract for loading and saving booking settings, an on/off flag and a slot length in minutes,
 * read as false and 0 until first saved.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace gardenor.lims.booking.Settings.Booking;

public interface IBookingSettingsAppService : IApplicationService
{
    Task UpdateAsync(BookingSettingDto input);
    Task<BookingSettingDto> GetAsync();
}

public class BookingSettingDto
{
    public bool IsEnabled { get; set; }
    public int SlotDurationMinutes { get; set; }
}
