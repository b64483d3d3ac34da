// Stand-in for ABP's application layer packages (Volo.Abp.Ddd.Application and its contracts),
// which the registry does not serve: only the service marker and the DTO base types called here.
using System.Collections.Generic;

namespace Volo.Abp.Application.Services
{
    public interface IApplicationService : IRemoteService
    {
    }
}

namespace Volo.Abp.Application.Dtos
{
    public class EntityDto<TKey>
    {
        public TKey Id { get; set; }
    }

    public class PagedAndSortedResultRequestDto
    {
        public int SkipCount { get; set; }
        public int MaxResultCount { get; set; } = 10;
        public string Sorting { get; set; }
    }

    public class PagedResultDto<T>
    {
        public PagedResultDto(long totalCount, IReadOnlyList<T> items)
        {
            TotalCount = totalCount;
            Items = items;
        }

        public long TotalCount { get; set; }
        public IReadOnlyList<T> Items { get; set; }
    }
}
