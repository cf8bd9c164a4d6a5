/*
 * Builds the filter for the listing by orders from the session at construction. InitGridAsync then
 * asks the facade for the query and wraps it in a DevExpress instant feedback source keyed by the
 * order's primary key fields. Each dropdown list starts as the current filter values and is
 * replaced by the facade's full list when that dropdown opens. Only InitGridAsync raises
 * OnStateChanged.
 */
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Features.SessioFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.BlazorComponents;
using MyApp.ComandesCompra.StdGridPlugin.Data.Models;
using MyApp.ComandesCompra.StdGridPlugin.Facades;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Services;

namespace MyApp.ComandesCompra.StdGridPlugin.Controllers;

/// <summary>
/// Drives the purchase order listing by exercise, series, supplier range and dates, optionally only the
/// pending orders.
/// </summary>
public class LlistarComandaCompraPerComandesController : ILlistarComandaCompraPerComandesController
{
    #region Readonly properties
    private readonly IStringLocalizer<ComandesCompraTranslation> _trad;
    private readonly ILlistarComandesCompraPerComandesFacade _facade;
    #endregion

    #region public properties
    public event Action? OnStateChanged;
    /// <summary>
    /// Stays null until InitGridAsync runs; each run replaces it with a new source.
    /// </summary>
    public EntityInstantFeedbackSource DataSource { get; set; } = null!;
    public List<ExerciciMinimalRes>? ExercicisDataSource { get; private set; }
    public List<SerieMinimalRes>? SeriesDataSource { get; private set; }
    public List<ProveidorMinimalRes>? ProveidorsDataSource { get; private set; }
    public LlistarComandesCompraPerComandesTabularFilter FilterDto { get; set; } = null!;
    private SessioDto SessioDto { get; set; } = null!;
    public IList<EstatFilterInterval> EstatFilterIntervals { get; set; } = null!;
    public IGrid GridRef { get; set; } = null!;
    /// <summary>
    /// The primary key names of ComandaCompra, taken from the EF model in key order; here that is
    /// just KeyDoc.
    /// </summary>
    public IReadOnlyList<string> KeyFieldNames { get; set; } = null!;
    #endregion

    #region IsField
    public bool IsLoadingGrid { get; set; } = false;
    #endregion

    public LlistarComandaCompraPerComandesController(ILlistarComandesCompraPerComandesFacade facade,
                               IStringLocalizer<ComandesCompraTranslation> trad,
                               IEntityPkeysSvc entityPkeysSvc,
                               ISessioInfoService sessioInfoService)
    {
        _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
        _trad = trad ?? throw new ArgumentNullException("Trad not ijected");
        if (entityPkeysSvc is null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
        // The name must match the entity's CLR type name: Single throws when no entity type, or
        // more than one, has that name.
        this.KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ComandaCompra");
        // A null session, such as one from a missing Sessio configuration section, also throws
        // here.
        SessioDto = sessioInfoService?.GetSessio() ?? throw new ArgumentNullException("SessioInfoService not ijected");
        // Defaults: the session's exercise and series with names built here, and a supplier range
        // from empty to the Z-filled code. The exercise code is taken as the calendar year, so
        // 2024 gives 1 January to 31 December 2024 at midnight. A code outside 1 to 9999 makes the
        // DateTime constructor throw.
        FilterDto = new LlistarComandesCompraPerComandesTabularFilter()
        {
            CodiEmpresa = SessioDto.CodiEmpresa,
            CodiCanal = SessioDto.CodiCanal,
            Exercici = new ExerciciMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiExercici = SessioDto.CodiExercici, NomExercici = $"Exercici {SessioDto.CodiExercici}" },
            Serie = new SerieMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiSerie = SessioDto.CodiSerie, NomSerie = $"Sèrie {SessioDto.CodiSerie}" },
            ProveidorIni = new ProveidorMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiProveidor = string.Empty },
            ProveidorFi = new ProveidorMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiProveidor = "ZZZZZZZZZZZZZZZ" },
            DataIni = new DateTime(SessioDto.CodiExercici, 1, 1),
            DataFi = new DateTime(SessioDto.CodiExercici, 12, 31),
        };
        // Each dropdown starts with only its current values until the full list is fetched on open.
        ExercicisDataSource = new() { FilterDto.Exercici };
        SeriesDataSource = new() { FilterDto.Serie };
        // Both supplier bounds share this one list, which is replaced whole when the dropdown
        // opens.
        ProveidorsDataSource = new() { FilterDto.ProveidorIni, FilterDto.ProveidorFi };
        // BuscarTrad can be used here because _trad is set at the top of the constructor.
        EstatFilterIntervals = [
            new EstatFilterInterval("[Estat] == 0", BuscarTrad("Normal")),
            new EstatFilterInterval("[Estat] == 4", BuscarTrad("Traspassat"))
        ];
    }

    #region GRID METHODS

    public async Task InitGridAsync()
    {
        // The true value is never announced by itself. If the facade throws, the flag stays true
        // and no event is raised.
        IsLoadingGrid = true;
        var codiProveidorIni = FilterDto.ProveidorIni != null ? FilterDto.ProveidorIni.CodiProveidor : string.Empty;
        // A null bound falls back to the empty code or the Z-filled code, the same values the
        // constructor puts in.
        var codiProveidorFi = FilterDto.ProveidorFi != null ? FilterDto.ProveidorFi.CodiProveidor : "ZZZZZZZZZZZZZZZ";
        var data = await _facade.LoadDataSourceAsync(FilterDto, codiProveidorIni, codiProveidorFi);
        DataSource = new EntityInstantFeedbackSource(e =>
        {
            // Key names are joined by semicolons. The single KeyDoc gives "KeyDoc"; a pair such as
            // CodiEmpresa and CodiProveidor would give "CodiEmpresa;CodiProveidor".
            e.KeyExpression = string.Join(";", KeyFieldNames);
            e.QueryableSource = data;
        });
        IsLoadingGrid = false;
        OnStateChanged?.Invoke();
    }

    /// <summary>
    /// A key with no translation yields the key itself as its text, which is how IStringLocalizer
    /// falls back.
    /// </summary>
    public string BuscarTrad(string trad) => _trad[trad];
    #endregion

    #region Drpdowns

    public async Task OnDropDownExerciciVisibleChangedAsync(bool value)
    {
        // Only opening loads: every opening fetches the list again, and closing keeps whatever was
        // loaded. No state change is raised here.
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

    public async Task OnDropDownProveidorVisibleChangedAsync(bool value)
    {
        if (value)
        {
            ProveidorsDataSource = await _facade.ProveidorCmbDataAsync();
        }
    }
    #endregion
}
