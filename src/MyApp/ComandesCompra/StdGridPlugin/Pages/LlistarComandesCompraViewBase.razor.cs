/*
 * Component base with no logic of its own. Its only member is an injected string localizer, which
 * may be null, for the page markup to use.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;

namespace MyApp.ComandesCompra.StdGridPlugin.Pages
{
    public class LlistarComandesCompraViewBase : ComponentBase
    {
        #region Properties

        [Inject]
        public IStringLocalizer<LlistarComandesCompraViewBase>? Trad { get; set; }

        public LlistarComandesCompraViewBase()
        {

        }

        #endregion
    }
}
