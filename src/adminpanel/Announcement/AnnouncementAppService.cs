/*
 * Manages announcements directly against the admin database context, outside the shared CRUD base,
 * and can store an uploaded image through FileStore. All four create and update paths go through
 * SaveAsync. It copies the title and content, stores the image if one is given, adds the entity
 * only when the context is not yet tracking it, and then commits. Every lookup by id goes through
 * FindAsync, which throws UserFriendlyException for a missing row instead of returning a failure
 * result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using gardenor.lims.adminpanel.EntityFrameworkCore;
using gardenor.lims.adminpanel.PagedResultToSelectTwo;
using gardenor.lims.CRUDOperation;
using gardenor.lims.filemanagement;
using gardenor.lims.Utility.Utility;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;
using Volo.Abp.DependencyInjection;

namespace gardenor.lims.adminpanel.Announcement;

public class Announcement
{
    public Guid Id { get; set; }
    public string Title { get; set; }
    public string Content { get; set; }
    public string ImagePath { get; set; }
}

public class AnnouncementAppService : IAnnouncementAppService, ITransientDependency
{
    private readonly adminpanelDbContext _dbContext;
    private readonly FileStore _fileStore;

    public AnnouncementAppService(adminpanelDbContext dbContext, FileStore fileStore)
    {
        _dbContext = dbContext;
        _fileStore = fileStore;
    }

    public Task<AnnouncementDto> CreateAnnouncementWithImageAsync(CreateAnnouncementDto input) =>
        SaveAsync(new Announcement { Id = Guid.NewGuid() }, input.Title, input.Content, input.Image);

    /// <summary>
    /// Passes null for the image, so input.Image is ignored here even if it is set.
    /// </summary>
    public Task<AnnouncementDto> CreateAsync(CreateAnnouncementDto input) =>
        SaveAsync(new Announcement { Id = Guid.NewGuid() }, input.Title, input.Content, null);

    public async Task DeleteAsync(Guid id)
    {
        _dbContext.Announcements.Remove(await FindAsync(id));
        await _dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// A null or empty term matches all titles. Any other term becomes a LIKE substring match, in
    /// which % and _ inside the term act as wildcards.
    /// </summary>
    public Task<PagedResultSelectDto<SelectTwoDto<Guid>>> GetAnnouncementListForAutoCompleteAsync(string term) =>
        AutoComplete.ToPageAsync(
            _dbContext.Announcements.Where(a => string.IsNullOrEmpty(term) || EF.Functions.Like(a.Title, "%" + term + "%")).OrderBy(a => a.Title),
            a => new SelectTwoDto<Guid> { Id = a.Id, Text = a.Title });

    public async Task<AnnouncementDto> GetAsync(Guid id) => ObjectMapper.Map(await FindAsync(id), new AnnouncementDto());

    /// <summary>
    /// The same title filter as the autocomplete, handed to Paging with "Title" as the sort key
    /// name.
    /// </summary>
    public Task<PagedResultDto<AnnouncementDto>> GetListAsync(AnnouncementGetListDto input) =>
        Paging.ToPagedResultAsync(
            _dbContext.Announcements.Where(a => string.IsNullOrEmpty(input.Filter) || EF.Functions.Like(a.Title, "%" + input.Filter + "%")),
            input, "Title", a => ObjectMapper.Map(a, new AnnouncementDto()));

    public async Task<UpdateAnnouncementDto> GetUpdateAnnouncementDtoAsync(Guid id) => ObjectMapper.Map(await FindAsync(id), new UpdateAnnouncementDto());

    /// <summary>
    /// Looks the row up by input.Id. UpdateAsync instead uses its id argument and ignores input.Id.
    /// </summary>
    public async Task<AnnouncementDto> UpdateAnnouncementWithImageAsync(UpdateAnnouncementDto input) =>
        await SaveAsync(await FindAsync(input.Id), input.Title, input.Content, input.Image);

    public async Task<AnnouncementDto> UpdateAsync(Guid id, UpdateAnnouncementDto input) =>
        await SaveAsync(await FindAsync(id), input.Title, input.Content, null);

    private async Task<Announcement> FindAsync(Guid id) =>
        await _dbContext.Announcements.FindAsync(id) ?? throw new UserFriendlyException("Announcement was not found");

    private async Task<AnnouncementDto> SaveAsync(Announcement announcement, string title, string content, IRemoteStreamContent image)
    {
        announcement.Title = title;
        announcement.Content = content;
        // A null image leaves ImagePath untouched, so an update without a file keeps the stored
        // picture.
        if (image != null)
        {
            // The file is stored before the database commit below.
            announcement.ImagePath = await _fileStore.SaveAsync(image);
        }

        // A new announcement built by the create methods is detached, while one loaded by
        // FindAsync is tracked. Calling Add on a tracked row would mark it for insertion instead
        // of update.
        if (_dbContext.Entry(announcement).State == EntityState.Detached)
        {
            _dbContext.Announcements.Add(announcement);
        }

        await _dbContext.SaveChangesAsync();
        return ObjectMapper.Map(announcement, new AnnouncementDto());
    }
}
