/*
 * Blazor component base that, once the component is first initialized, reads the current page
 * address and sets ReloadSettings from its "reloadSettings" query-string value. Skeleton is a
 * public flag that this code never changes from false.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace MyApp.ComandesCompra.StdGridPlugin.Pages
{
    public class ComandaCompraGridViewBase : ComponentBase
    {
        #region Properties

        [Inject]
        public IStringLocalizer<ComandaCompraGridViewBase> AppTrad { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }

        public bool Skeleton = false;
        public bool ReloadSettings = false;
        #endregion

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            Uri uri = NavigationManager.ToAbsoluteUri(NavigationManager.Uri);

            var queryStrings = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(uri.Query);

            if (queryStrings.TryGetValue("reloadSettings", out var reloadSettings))
            {
                // Convert.ToBoolean gets the value as a string. "true" or "false" in any letter
                // case parses, and any other text throws a FormatException. If the key is absent,
                // ReloadSettings stays false.
                ReloadSettings = Convert.ToBoolean(reloadSettings);
            }
        }

        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }



    }
}
