/*
 * Stores BookingSettingDto as JSON through the settings base, in the same admin panel context and
 * Setting table.
 */
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.CRUDOperation;

namespace gardenor.lims.booking.Settings.Booking;

public class BookingSettingsAppService : SettingsAppService<BookingSettingDto>, IBookingSettingsAppService
{
    public BookingSettingsAppService(adminpanelDbContext dbContext) : base(dbContext)
    {
    }
}
