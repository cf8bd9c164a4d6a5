/*
 * Supplier with company code, supplier code and fiscal name, all strings defaulting to empty.
 */
namespace MyApp.Domain.Entities
{
    public class Proveidor
    {
        public int CodiEmpresa { get; set; }
        public string CodiProveidor { get; set; } = "";
        public string NomFiscal { get; set; } = "";
    }
}
