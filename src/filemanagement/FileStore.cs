/*
 * Writes an uploaded file into the web root's files folder under a fresh Guid name and returns its
 * site-relative path.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Volo.Abp.Content;
using Volo.Abp.DependencyInjection;

namespace gardenor.lims.filemanagement;

public class FileStore : ITransientDependency
{
    private readonly IWebHostEnvironment _environment;

    public FileStore(IWebHostEnvironment environment)
    {
        _environment = environment;
    }

    public async Task<string> SaveAsync(IRemoteStreamContent content)
    {
        // An upload named report.pdf gets the new Guid plus .pdf; a name without an extension
        // gives the bare Guid.
        var name = Guid.NewGuid() + Path.GetExtension(content.FileName);
        var folder = Directory.CreateDirectory(Path.Combine(_environment.WebRootPath, "files"));
        await using (var file = File.Create(Path.Combine(folder.FullName, name)))
        {
            await content.GetStream().CopyToAsync(file);
        }

        return "/files/" + name;
    }
}
