/*
 * Declares the announcement service contract and its DTOs. Creation and update each come in two
 * forms, one that accepts an optional uploaded image and one that never stores it. Unlike the
 * other services, results are returned bare rather than wrapped in a result object.
 */
using System;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace gardenor.lims.adminpanel.Announcement;

public interface IAnnouncementAppService : IApplicationService
{
    Task<AnnouncementDto> CreateAnnouncementWithImageAsync(CreateAnnouncementDto input);
    Task<AnnouncementDto> CreateAsync(CreateAnnouncementDto input);
    Task DeleteAsync(Guid id);
    Task<PagedResultSelectDto<SelectTwoDto<Guid>>> GetAnnouncementListForAutoCompleteAsync(string term);
    Task<AnnouncementDto> GetAsync(Guid id);
    Task<PagedResultDto<AnnouncementDto>> GetListAsync(AnnouncementGetListDto input);
    Task<UpdateAnnouncementDto> GetUpdateAnnouncementDtoAsync(Guid id);
    Task<AnnouncementDto> UpdateAnnouncementWithImageAsync(UpdateAnnouncementDto input);
    Task<AnnouncementDto> UpdateAsync(Guid id, UpdateAnnouncementDto input);
}

public class AnnouncementDto : EntityDto<Guid>
{
    public string Title { get; set; }
    public string Content { get; set; }
    public string ImagePath { get; set; }
}

/// <summary>
/// Does not implement IHasFilter. The service applies Filter itself as a LIKE match on Title.
/// </summary>
public class AnnouncementGetListDto : PagedAndSortedResultRequestDto
{
    public string Filter { get; set; }
}

public class CreateAnnouncementDto
{
    public string Title { get; set; }
    public string Content { get; set; }
    /// <summary>
    /// Optional upload, read only by the WithImage methods. When it is null, the stored image path
    /// stays as it was.
    /// </summary>
    public IRemoteStreamContent Image { get; set; }
}

public class UpdateAnnouncementDto
{
    /// <summary>
    /// Used as the lookup key by UpdateAnnouncementWithImageAsync. UpdateAsync takes the id as a
    /// separate argument instead.
    /// </summary>
    public Guid Id { get; set; }
    public string Title { get; set; }
    public string Content { get; set; }
    public IRemoteStreamContent Image { get; set; }
}
