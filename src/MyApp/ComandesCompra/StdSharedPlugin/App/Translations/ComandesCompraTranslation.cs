namespace MyApp.ComandesCompra.StdSharedPlugin.App.Translations
{
    /// <summary>
    /// The resource type of the purchase order texts.
    /// </summary>
    public class ComandesCompraTranslation
    {
    }
}
