/*
 * Two document states with explicit numeric values: Obert 0 and Traspassat 4.
 */
namespace MyApp.Common.Enums
{
    public enum EstatsDocumentEnum
    {
        Obert = 0,
        Traspassat = 4
    }
}
