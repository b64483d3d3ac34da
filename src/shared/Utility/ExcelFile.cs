/*
 * Builds an in-memory XLSX from rows with MiniExcel and wraps it as downloadable stream content.
 */
using System.IO;
using MiniExcelLibs;
using Volo.Abp.Content;

namespace gardenor.lims.Utility.Utility;

public static class ExcelFile
{
    public const string ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

    public static IRemoteStreamContent Create(object rows, string fileName)
    {
        var stream = new MemoryStream();
        stream.SaveAs(rows, excelType: ExcelType.XLSX);
        // Rewinds after writing so readers start from the first byte instead of the end.
        stream.Position = 0;
        return new RemoteStreamContent(stream, fileName, ContentType);
    }
}
