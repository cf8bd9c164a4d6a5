/*
 * Drives a Blazor purchase-order grid page. The constructor seeds the exercise and series filter
 * from the session. InitGridAsync asks the facade for a queryable for that pair and wraps it in a
 * DevExpress instant-feedback source keyed by the entity's key field names. Add, edit and clone
 * raise OnGuardarEstatPagina and then navigate to the form page. Delete takes two steps:
 * EliminarModelAsync stores the row's KeyDoc and opens a confirmation popup, and accepting it
 * deletes the row, shows a toast and reloads the grid. The view reads IsLoadingGrid and the popup
 * flag and redraws on OnStateChanged.
 */
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using MyApp.BlazorComponents;
using MyApp.BlazorServer.Abstractions.Models;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.ComandesCompra.StdGridPlugin.Data.Requests;
using MyApp.ComandesCompra.StdGridPlugin.Facades;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;
using System.Linq;
using System.Net.Http;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Infrastructure.Services;
using MyApp.Common.Services;
using Microsoft.Extensions.Primitives;
using System.Data.Common;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Application.Features.SessioFeatures.Projections;

namespace MyApp.ComandesCompra.StdGridPlugin.Controllers;

public class ComandaCompraGridController : IComandaCompraGridController
{
    #region Readonly properties
    private readonly IStringLocalizer<ComandesCompraTranslation> _trad;
    private readonly IComandaCompraGridFacade _facade;
    private readonly IAdsToastService _toastService;
    private readonly NavigationManager _navigationManager;
    #endregion

    #region Private properties

    #endregion

    #region public properties
    /// <summary>
    /// Raised only at the end of InitGridAsync, once DataSource and IsLoadingGrid hold their new
    /// values.
    /// </summary>
    public event Action? OnStateChanged;
    /// <summary>
    /// Raised before the add, edit and clone navigations, ahead of NavigateTo.
    /// </summary>
    public event Action? OnGuardarEstatPagina;
    /// <summary>
    /// Stays null until the first InitGridAsync, and every reload replaces it with a new source.
    /// </summary>
    public EntityInstantFeedbackSource DataSource { get; set; } = null!;
    /// <summary>
    /// Holds only the session's exercise until the dropdown first opens;
    /// OnDropDownExerciciVisibleChangedAsync then replaces it with the facade's list.
    /// </summary>
    public List<ExerciciMinimalRes>? ExercicisDataSource { get; private set; }
    public List<SerieMinimalRes>? SeriesDataSource { get; private set; }
    /// <summary>
    /// Carries the pending row from EliminarModelAsync to DeleteItemAsync across the confirmation
    /// popup.
    /// </summary>
    public ComandaCompraPkeysReq ComandaCompraPkeysReq { get; set; } = null!;
    public IList<EstatFilterInterval> EstatFilterIntervals { get; set; } = null!;
    public ComandaCompraTabularFilterReq FilterDto { get; set; } = null!;
    private SessioDto SessioDto { get; set; } = null!;
    /// <summary>
    /// Set from the view; the key and "Id" reads go through it, and edit, clone and delete stop
    /// early while it is null.
    /// </summary>
    public IGrid GridRef { get; set; } = null!;
    /// <summary>
    /// Joined with ";" into the source's KeyExpression, so names ["A", "B"] give "A;B".
    /// </summary>
    public IReadOnlyList<string> KeyFieldNames { get; set; } = null!;
    #endregion

    #region IsField
    public bool IsLoadingGrid { get; set; } = false;
    public bool MostrarEliminarModelPopupVisible { get; set; } = false;
    #endregion

    /// <summary>
    /// Each dependency is null-checked. The session is read once, and its codes build the initial
    /// filter and display names; for example, series 3 gives NomSerie "Sèrie 3".
    /// </summary>
    public ComandaCompraGridController(IComandaCompraGridFacade facade,
                               IStringLocalizer<ComandesCompraTranslation> trad,
                               IAdsToastService toastService,
                               IEntityPkeysSvc entityPkeysSvc,
                               NavigationManager navigationManager,
                               ISessioInfoService sessioInfoService)
    {
        _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
        _trad = trad ?? throw new ArgumentNullException("Trad not ijected");
        _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");
        _navigationManager = navigationManager ?? throw new ArgumentNullException("NavigationManager not ijected");
        if (entityPkeysSvc is null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
        this.KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ComandaCompra");
        if (sessioInfoService is null) throw new ArgumentNullException("SessioInfoService not ijected");
        // A null session throws here, so SessioDto is non-null for the rest of the controller's
        // life.
        SessioDto = sessioInfoService?.GetSessio() ?? throw new Exception("SessioInfoService not ijected");
        FilterDto = new ComandaCompraTabularFilterReq()
        {
            Exercici = new ExerciciMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiExercici = SessioDto.CodiExercici, NomExercici = $"Exercici {SessioDto.CodiExercici}" },
            Serie = new SerieMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiSerie = SessioDto.CodiSerie, NomSerie = $"Sèrie {SessioDto.CodiSerie}" },
        };
        ExercicisDataSource = new() { FilterDto.Exercici };
        SeriesDataSource = new() { FilterDto.Serie };
        EstatFilterIntervals = [
            new EstatFilterInterval("[Estat] == 0", BuscarTrad("Normal")),
                new EstatFilterInterval("[Estat] == 4", BuscarTrad("Traspassat"))
        ];
    }

    #region COMMON METHODS

    /// <summary>
    /// Sets both flags together; callers pass the current value for the flag they leave alone.
    /// </summary>
    private void SetUIFlags(bool isLoadingGrid, bool mostrarEliminarModelPopupVisible)
    {
        this.IsLoadingGrid = isLoadingGrid;
        this.MostrarEliminarModelPopupVisible = mostrarEliminarModelPopupVisible;
    }
    #endregion

    #region GRID METHODS

    /// <summary>
    /// Turns the loading flag on, loads, builds the source, turns the flag off and notifies. A null
    /// Exercici or Serie in the filter falls back to the session code. If the facade throws,
    /// IsLoadingGrid stays true and OnStateChanged is not raised.
    /// </summary>
    public async Task InitGridAsync()
    {
        SetUIFlags(true, MostrarEliminarModelPopupVisible);
        var codiExercici = FilterDto.Exercici != null ? FilterDto.Exercici.CodiExercici : SessioDto.CodiExercici;
        var codiSerie = FilterDto.Serie != null ? FilterDto.Serie.CodiSerie : SessioDto.CodiSerie;
        var data = await _facade.LoadDataSourceAsync(codiExercici!, codiSerie!);
        DataSource = new EntityInstantFeedbackSource(e =>
        {
            e.KeyExpression = string.Join(";", KeyFieldNames);
            e.QueryableSource = data;
        });
        SetUIFlags(false, MostrarEliminarModelPopupVisible);
        OnStateChanged?.Invoke();
    }
    /// <summary>
    /// The four Can* checks return true with no condition.
    /// </summary>
    public bool CanAltaRecord()
    {
        return true;
    }

    public bool CanModificarRecord()
    {
        return true;
    }
    public bool CanEliminarRecord()
    {
        return true;
    }
    public bool CanClonarRecord() { return true; }

    /// <summary>
    /// Returns the row's key values in the grid's key order; for keys [A, B] it gives [valueA,
    /// valueB]. It gives an empty array when GridRef is null.
    /// </summary>
    private object?[] GetPkeyValues(object model)
    {
        object?[] args = [];
        if (GridRef is not null)
        {
            foreach (string keyfieldname in GridRef.KeyFieldNames)
            {
                args = [.. args, GridRef.GetDataItemValue(model, keyfieldname)];
            }
        }
        return args;
    }

    /// <summary>
    /// With no pending key, it fails with value 0. Otherwise it deletes by KeyDoc and maps the
    /// facade's outcome to value 1 on success or 0 on failure, passing on the first message, which
    /// may be null.
    /// </summary>
    private async Task<Result<int>> DeleteItemAsync()
    {
        if (ComandaCompraPkeysReq is null) return await Result<int>.FailAsync(0, BuscarTrad("No s'ha trobat cap registre."));
        var response = await _facade.EliminarModelAsync(ComandaCompraPkeysReq.KeyDoc);
        // Closes the popup whether or not the delete succeeded.
        SetUIFlags(IsLoadingGrid, false);
        if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());
        return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault());
    }

    private void DisplayToast(Result<int> result)
    {
        var toastResult = new ResultToastModel(result);
        _toastService.ShowToast(toastResult.ResultDescription, toastResult.AdsToastLevel);
    }
    #region Translations

    /// <summary>
    /// Looks the key up in the localizer.
    /// </summary>
    public string BuscarTrad(string trad) => _trad[trad];

    #endregion
    #endregion
    #region Grid operations

    /// <summary>
    /// Builds the form URL from the current filter codes; for example, exercise 5 and series 2 give
    /// /comandacompra_form?exercici=5&amp;serie=2. The event is still raised when FilterDto is
    /// null, but then no navigation takes place.
    /// </summary>
    public async Task AltaModelAsync()
    {
        this.OnGuardarEstatPagina?.Invoke();
        if (FilterDto is not null)
        {
            this._navigationManager.NavigateTo($"/comandacompra_form?exercici={FilterDto.Exercici.CodiExercici}&serie={FilterDto.Serie.CodiSerie}");
        }
        await Task.CompletedTask;
    }

    /// <summary>
    /// Reads the row's "Id" and opens that record's form. The cast throws unless the value is a
    /// Guid.
    /// </summary>
    public async Task ModificarModelAsync(object model)
    {
        if (GridRef is null) return;
        this.OnGuardarEstatPagina?.Invoke();
        var id = (Guid)GridRef.GetDataItemValue(model, "Id");
        this._navigationManager.NavigateTo($"/comandacompra_form/{id}");
        await Task.CompletedTask;
    }

    /// <summary>
    /// Does nothing when GridRef is null or KeyDoc is not a grid key field. The cast needs the key
    /// value to be a boxed int. Nothing is deleted here.
    /// </summary>
    public async Task EliminarModelAsync(object model)
    {
        var pkeys = GetPkeyValues(model);
        // The key values follow the grid's key field order, so KeyDoc is taken by its name's position.
        var keyDocIndex = GridRef?.KeyFieldNames.ToList().IndexOf(nameof(ComandaCompraPkeysReq.KeyDoc)) ?? -1;
        if (keyDocIndex < 0) return;
        ComandaCompraPkeysReq =
        new ComandaCompraPkeysReq
        {
            KeyDoc = (int)pkeys[keyDocIndex]!
        };
        SetUIFlags(this.IsLoadingGrid, mostrarEliminarModelPopupVisible: true);
        await Task.CompletedTask;
    }

    /// <summary>
    /// Shows a toast for either outcome and reloads the grid even after a failed delete.
    /// </summary>
    public async Task OnAcceptEliminarModelAsync()
    {
        var result = await DeleteItemAsync();
        DisplayToast(result);
        await this.InitGridAsync();
    }

    /// <summary>
    /// Only hides the popup; ComandaCompraPkeysReq keeps the last row until the next
    /// EliminarModelAsync.
    /// </summary>
    public async Task OnRejectEliminarModelAsync()
    {
        SetUIFlags(this.IsLoadingGrid, mostrarEliminarModelPopupVisible: false);
        await Task.CompletedTask;
    }

    /// <summary>
    /// Works like editing, with ?clone=true added to the form URL.
    /// </summary>
    public async Task ClonarModelAsync(object model)
    {
        if (GridRef is null) return;
        this.OnGuardarEstatPagina?.Invoke();
        var id = (Guid)GridRef.GetDataItemValue(model, "Id");
        this._navigationManager.NavigateTo($"/comandacompra_form/{id}?clone=true");
        await Task.CompletedTask;
    }
    #endregion

    #region Drpdowns

    /// <summary>
    /// A null selection is ignored. Any other selection replaces the filter value and reloads the
    /// grid.
    /// </summary>
    public async Task OnSelectedExerciciEventHandlerAsync(ExerciciMinimalRes exercici)
    {
        await Task.CompletedTask;
        if (exercici != null)
        {
            FilterDto.Exercici = exercici;
            await InitGridAsync();
        }
    }

    public async Task OnSelectedSerieEventHandlerAsync(SerieMinimalRes serie)
    {
        await Task.CompletedTask;
        if (serie != null)
        {
            FilterDto.Serie = serie;
            // Changing the series reloads the grid straight away, as the exercise does.
            await InitGridAsync();
        }
    }

    /// <summary>
    /// Reloads the full list on every opening; a false value, meaning closing, does nothing.
    /// </summary>
    public async Task OnDropDownExerciciVisibleChangedAsync(bool value)
    {
        if (value)
        {
            ExercicisDataSource = await _facade.ExerciciCmbDataAsync();
        }
    }
    public async Task OnDropDownSerieVisibleChangedAsync(bool value)
    {
        if (value)
        {
            SeriesDataSource = await _facade.SerieCmbDataAsync();
        }
    }
    #endregion

    #region Dispose

    /// <summary>
    /// The flag turns repeated Dispose calls into no-ops, and Dispose() stops the finalizer from
    /// running afterwards.
    /// </summary>
    private bool _disposed = false;
    ~ComandaCompraGridController()
    {
        Dispose(false);
    }
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
            }
            _disposed = true;
        }
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
