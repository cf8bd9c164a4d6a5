/*
 * Print target choice, Pantalla or Impressora, implicitly numbered 0 and 1.
 */
namespace MyApp.Common.Enums
{
    public enum TipusImpresioEnum
    {
        Pantalla,
        Impressora
    }
}
