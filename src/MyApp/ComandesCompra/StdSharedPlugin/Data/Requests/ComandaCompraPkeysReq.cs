/*
 * Request holding only the KeyDoc document key of a purchase order.
 */
namespace MyApp.ComandesCompra.StdSharedPlugin.Data.Requests
{
    public class ComandaCompraPkeysReq
    {
        public int KeyDoc { get; set; }
    }
}
