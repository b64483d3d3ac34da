/*
 * Declares the admin panel settings contract and the record it reads and writes: a login image
 * path, the roles allowed to edit user signatures, and a mobile number pattern.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Settings.Adminpanel;

public interface IAdminpanelSettingsAppService : IApplicationService
{
    Task<string> GetLoginImagePathAsync();
    Task<string> GetAllowedRolesToEditUserSignatureAsync();
    Task<AdminpanelSettingsDto> GetAdminPanelSettingsAsync();
    Task UpdateAdminPanelSettingsAsync(IRemoteStreamContent image, bool resetImage, string rolesCommaSeparated, string mobileNumberRegex);
}

public class AdminpanelSettingsDto
{
    public string LoginImagePath { get; set; }
    public string AllowedRolesToEditUserSignature { get; set; }
    public string MobileNumberRegex { get; set; }
}
