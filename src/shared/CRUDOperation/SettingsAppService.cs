/*
 * Stores each settings DTO as one JSON row in the Setting table, keyed by the DTO's short type
 * name; derived services only pick the DTO type.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace gardenor.lims.CRUDOperation;

public class Setting
{
    [Key]
    public string Name { get; set; }
    public string Value { get; set; }
}

public abstract class SettingsAppService<TDto> : ITransientDependency where TDto : class, new()
{
    protected SettingsAppService(DbContext dbContext)
    {
        DbContext = dbContext;
    }

    protected DbContext DbContext { get; }

    public virtual Task<TDto> GetAsync() => ReadAsync<TDto>();

    public virtual Task UpdateAsync(TDto input) => WriteAsync(input);

    protected async Task<T> ReadAsync<T>() where T : new()
    {
        // The key is the short name, e.g. "BookingSettingDto", so same-named types in different
        // namespaces would share one row.
        var setting = await DbContext.Set<Setting>().FindAsync(typeof(T).Name);
        // With no row yet the result is a new T with default values, such as false and 0.
        return setting == null ? new T() : JsonSerializer.Deserialize<T>(setting.Value);
    }

    protected async Task WriteAsync<T>(T value)
    {
        var setting = await DbContext.Set<Setting>().FindAsync(typeof(T).Name);
        if (setting == null)
        {
            // The added row stays tracked, so the Value set below is saved with it.
            DbContext.Add(setting = new Setting { Name = typeof(T).Name });
        }

        setting.Value = JsonSerializer.Serialize(value);
        await DbContext.SaveChangesAsync();
    }
}
