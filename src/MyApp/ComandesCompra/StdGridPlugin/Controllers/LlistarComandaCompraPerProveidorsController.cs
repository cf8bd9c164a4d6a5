/*
 * Drives the by-supplier listing. The constructor builds a supplier and date filter from the
 * session, and InitGridAsync loads the facade's query for those four values into an instant
 * feedback source. The popup methods take printing from a confirmation popup to the report popup.
 * All UI flags change through SetUIFlags, and only InitGridAsync raises OnStateChanged.
 */
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SessioFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.BlazorComponents;
using MyApp.ComandesCompra.StdGridPlugin.Data.Models;
using MyApp.ComandesCompra.StdGridPlugin.Data.Responses;
using MyApp.ComandesCompra.StdGridPlugin.Facades;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Enums;
using MyApp.Common.Services;

namespace MyApp.ComandesCompra.StdGridPlugin.Controllers;

/// <summary>
/// Drives the purchase order listing by supplier over a date range, with the confirmation and report
/// popups used for printing.
/// </summary>
public class LlistarComandaCompraPerProveidorsController : ILlistarComandaCompraPerProveidorsController
{
    #region Readonly properties
    private readonly IStringLocalizer<ComandesCompraTranslation> _trad;
    private readonly ILlistarComandesCompraPerProveidorsFacade _facade;
    #endregion

    #region public properties
    public event Action? OnStateChanged;
    public EntityInstantFeedbackSource DataSource { get; set; } = null!;
    public IEnumerable<ProveidorMinimalRes>? ProveidorsDataSource { get; private set; }
    public LlistarComandesCompraPerProveidorsTabularFilter FilterDto { get; set; } = null!;
    public IReadOnlyList<object> SelComandes { get; set; } = null!;
    private SessioDto SessioDto { get; set; } = null!;
    public IList<EstatFilterInterval> EstatFilterIntervals { get; set; } = null!;
    public IGrid GridRef { get; set; } = null!;
    public IReadOnlyList<string> KeyFieldNames { get; set; } = null!;
    /// <summary>
    /// A new two-entry list is built on every read, so changes made to a returned list are not
    /// kept.
    /// </summary>
    public IList<TipusImpresioEnum> OpcionsImpresio { get => [TipusImpresioEnum.Pantalla, TipusImpresioEnum.Impressora]; }
    #endregion

    #region IsField
    public bool IsLoadingGrid { get; set; } = false;
    public bool IsMostrarReportValidationPopupVisible { get; set; } = false;
    public bool IsReportPopupVisible { get; set; } = false;
    /// <summary>
    /// Printing to screen is the starting choice.
    /// </summary>
    public TipusImpresioEnum OpcioImpresioSel { get; set; } = TipusImpresioEnum.Pantalla;
    #endregion

    public LlistarComandaCompraPerProveidorsController(ILlistarComandesCompraPerProveidorsFacade facade,
                               IStringLocalizer<ComandesCompraTranslation> trad,
                               IEntityPkeysSvc entityPkeysSvc,
                               ISessioInfoService sessioInfoService)
    {
        _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
        _trad = trad ?? throw new ArgumentNullException("Trad not ijected");
        if (entityPkeysSvc is null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
        // Single throws unless exactly one entity type in the model is named ComandaCompra.
        this.KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ComandaCompra");
        SessioDto = sessioInfoService?.GetSessio() ?? throw new ArgumentNullException("SessioInfoService not ijected");
        // Unlike the listing by orders, this filter has no company, exercise or series, only
        // supplier bounds and dates. The exercise code is taken as the calendar year, so 2024
        // gives 1 January to 31 December 2024 at midnight.
        FilterDto = new LlistarComandesCompraPerProveidorsTabularFilter()
        {
            ProveidorIni = new ProveidorMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiProveidor = string.Empty },
            ProveidorFi = new ProveidorMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiProveidor = "ZZZZZZZZZZZZZZZ" },
            DataIni = new DateTime(SessioDto.CodiExercici, 1, 1),
            DataFi = new DateTime(SessioDto.CodiExercici, 12, 31),
        };
        ProveidorsDataSource = new List<ProveidorMinimalRes> { FilterDto.ProveidorIni, FilterDto.ProveidorFi };
        // Starts empty, so GetIsImprimirModelButtonEnabled returns false until the grid selection
        // is set.
        SelComandes = new List<ObtenirComandesCompraTabularRes>();
        EstatFilterIntervals = [
            new EstatFilterInterval("[Estat] == 0", BuscarTrad("Normal")),
            new EstatFilterInterval("[Estat] == 4", BuscarTrad("Traspassat"))
        ];
    }

    #region COMMON METHODS

    /// <summary>
    /// Sets all three flags at once; callers pass the current value for each flag they leave alone.
    /// </summary>
    private void SetUIFlags(bool isLoadingGrid, bool isMostrarReportValidationPopupVisible, bool isReportPopupVisible)
    {
        this.IsLoadingGrid = isLoadingGrid;
        this.IsMostrarReportValidationPopupVisible = isMostrarReportValidationPopupVisible;
        this.IsReportPopupVisible = isReportPopupVisible;
    }
    #endregion

    #region GRID METHODS

    public async Task InitGridAsync()
    {
        // Only the loading flag changes here; the popup flags are passed back unchanged.
        SetUIFlags(true, IsMostrarReportValidationPopupVisible, IsReportPopupVisible);
        var codiProveidorIni = FilterDto.ProveidorIni != null ? FilterDto.ProveidorIni.CodiProveidor : string.Empty;
        var codiProveidorFi = FilterDto.ProveidorFi != null ? FilterDto.ProveidorFi.CodiProveidor : "ZZZZZZZZZZZZZZZ";
        // The query receives only these four values, with null supplier bounds replaced by the
        // empty or Z-filled code.
        var data = await _facade.LoadDataSourceAsync(codiProveidorIni, codiProveidorFi, FilterDto.DataIni, FilterDto.DataFi);
        DataSource = new EntityInstantFeedbackSource(e =>
        {
            // For ComandaCompra the key expression is just KeyDoc, from the model's single key.
            e.KeyExpression = string.Join(";", KeyFieldNames);
            e.QueryableSource = data;
        });
        // If the facade throws, this line is not reached: the loading flag stays true and no event
        // is raised.
        SetUIFlags(false, IsMostrarReportValidationPopupVisible, IsReportPopupVisible);
        OnStateChanged?.Invoke();
    }

    public bool GetIsImprimirModelButtonEnabled() => SelComandes.Any();

    public string BuscarTrad(string trad) => _trad[trad];
    #endregion

    #region Popup

    /// <summary>
    /// Printing steps: this opens the confirmation popup. Accepting closes it and opens the report,
    /// rejecting only closes it, and closing the report hides it again. None of these methods
    /// raises OnStateChanged.
    /// </summary>
    public async Task MostrarReportValidationPopupAsync()
    {
        SetUIFlags(this.IsLoadingGrid, isMostrarReportValidationPopupVisible: true, IsReportPopupVisible);
        // Nothing is awaited; the method completes at once to fit the async signature.
        await Task.CompletedTask;
    }

    public async Task OnAcceptMostrarReportAsync()
    {
        SetUIFlags(this.IsLoadingGrid, isMostrarReportValidationPopupVisible: false, isReportPopupVisible: true);
        await Task.CompletedTask;
    }

    public async Task OnRejectMostrarReportAsync()
    {
        SetUIFlags(this.IsLoadingGrid, isMostrarReportValidationPopupVisible: false, IsReportPopupVisible);
        await Task.CompletedTask;
    }

    public async Task OnTancarReportAsync()
    {
        SetUIFlags(this.IsLoadingGrid, IsMostrarReportValidationPopupVisible, isReportPopupVisible: false);
        await Task.CompletedTask;
    }
    #endregion

    #region Drpdowns

    /// <summary>
    /// Only opening loads: each opening fetches the full supplier list again, and closing keeps it.
    /// </summary>
    public async Task OnDropDownProveidorVisibleChangedAsync(bool value)
    {
        if (value)
        {
            ProveidorsDataSource = await _facade.ProveidorCmbDataAsync();
        }
    }
    #endregion
}
