/*
 * Serves the admin panel settings record through SettingsAppService. It exposes single fields and
 * a combined update. The update reads the current record, changes the login image, roles and
 * mobile-number pattern, and writes the whole record back. FileStore stores any new image and
 * supplies its path.
 */
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.CRUDOperation;
using gardenor.lims.filemanagement;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Settings.Adminpanel;

public class AdminpanelSettingsAppService : SettingsAppService<AdminpanelSettingsDto>, IAdminpanelSettingsAppService
{
    private readonly FileStore _fileStore;

    public AdminpanelSettingsAppService(adminpanelDbContext dbContext, FileStore fileStore) : base(dbContext)
    {
        _fileStore = fileStore;
    }

    public async Task<string> GetLoginImagePathAsync() => (await GetAsync()).LoginImagePath;

    public async Task<string> GetAllowedRolesToEditUserSignatureAsync() => (await GetAsync()).AllowedRolesToEditUserSignature;

    public Task<AdminpanelSettingsDto> GetAdminPanelSettingsAsync() => GetAsync();

    /// <summary>
    /// resetImage wins over an upload, and an empty stream keeps the current image. Roles and the
    /// regex are always overwritten, even with null.
    /// </summary>
    public async Task UpdateAdminPanelSettingsAsync(IRemoteStreamContent image, bool resetImage, string rolesCommaSeparated, string mobileNumberRegex)
    {
        var settings = await GetAsync();
        if (resetImage)
        {
            settings.LoginImagePath = null;
        }
        else if (image.GetStream().Length > 0)
        {
            settings.LoginImagePath = await _fileStore.SaveAsync(image);
        }

        settings.AllowedRolesToEditUserSignature = rolesCommaSeparated;
        settings.MobileNumberRegex = mobileNumberRegex;
        await UpdateAsync(settings);
    }
}
