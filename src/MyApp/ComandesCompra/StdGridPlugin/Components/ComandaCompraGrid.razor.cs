using Microsoft.AspNetCore.Components;

namespace MyApp.ComandesCompra.StdGridPlugin.Components;

public partial class ComandaCompraGrid
{
    [Parameter] public bool ReloadSettings { get; set; }

    [Inject] public ComandaCompraGridEstatPagina EstatPagina { get; set; } = null!;

    private IReadOnlyList<object> Seleccio { get; set; } = [];

    /// <summary>
    /// Opened with ReloadSettings the grid starts from the filter kept when the user left for the form.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();
        Controller.OnGuardarEstatPagina += GuardarEstatPagina;
        if (ReloadSettings && EstatPagina.Exercici is not null && EstatPagina.Serie is not null)
        {
            Controller.FilterDto.Exercici = EstatPagina.Exercici;
            Controller.FilterDto.Serie = EstatPagina.Serie;
        }
    }

    protected override Task OnAfterRenderAsync(bool firstRender) => firstRender ? Controller.InitGridAsync() : Task.CompletedTask;

    private void GuardarEstatPagina()
    {
        EstatPagina.Exercici = Controller.FilterDto.Exercici;
        EstatPagina.Serie = Controller.FilterDto.Serie;
    }

    // Edit, delete and clone act on the row selected last.
    private Task OnSeleccioAsync(Func<object, Task> accio) => Seleccio.Count > 0 ? accio(Seleccio[^1]) : Task.CompletedTask;
}
