/*
 * Id/text pairs for select lists, and a page of them whose More flag says whether further results
 * exist.
 */
using System.Collections.Generic;

namespace gardenor.lims.adminpanel.PagedResultToSelectTwo;

public class SelectTwoDto<T>
{
    public T Id { get; set; }
    public string Text { get; set; }
}

public class PagedResultSelectDto<T>
{
    public List<T> Results { get; set; } = new List<T>();
    public Pagination Pagination { get; set; } = new Pagination();
}

public class Pagination
{
    public bool More { get; set; }
}
