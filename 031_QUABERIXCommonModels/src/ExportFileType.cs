/*
 * Two spreadsheet export formats named by extension: xls zero, xlsx one.
 */
namespace QUABERIX.Common.Models
{
    public enum ExportFileType
    {
        xls=0, 
        xlsx=1
    }
}
