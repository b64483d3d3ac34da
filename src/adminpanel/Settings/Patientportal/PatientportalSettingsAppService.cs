/*
 * Serves the portal's registration settings through inherited get and update. It keeps the banner
 * as a second record, typed as BannerAdSettingsDto, that goes through ReadAsync and WriteAsync.
 */
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.CRUDOperation;
using gardenor.lims.filemanagement;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Settings.Patientportal;

public class PatientportalSettingsAppService : SettingsAppService<PatientportalSettingsDto>, IPatientportalSettingsAppService
{
    private readonly FileStore _fileStore;

    public PatientportalSettingsAppService(adminpanelDbContext dbContext, FileStore fileStore) : base(dbContext)
    {
        _fileStore = fileStore;
    }

    /// <summary>
    /// The image goes to FileStore first, and the path it returns is what gets written.
    /// </summary>
    public async Task AddBannerAdAsync(IRemoteStreamContent image) =>
        await WriteAsync(new BannerAdSettingsDto { ImagePath = await _fileStore.SaveAsync(image) });

    public Task<BannerAdSettingsDto> GetBannerAdAsync() => ReadAsync<BannerAdSettingsDto>();
}
