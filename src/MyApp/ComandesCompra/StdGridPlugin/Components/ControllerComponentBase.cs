using Microsoft.AspNetCore.Components;
using MyApp.BlazorServer.Abstractions.ViewControllers;

namespace MyApp.ComandesCompra.StdGridPlugin.Components;

/// <summary>
/// A component driven by an injected controller: it renders again whenever the controller's state changes.
/// </summary>
public abstract class ControllerComponentBase<TController> : ComponentBase, IDisposable where TController : IBaseGridController
{
    [Inject] public TController Controller { get; set; } = default!;

    protected override void OnInitialized() => Controller.OnStateChanged += Refresh;

    private void Refresh() => InvokeAsync(StateHasChanged);

    public void Dispose() => Controller.OnStateChanged -= Refresh;
}
