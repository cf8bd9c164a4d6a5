/*
 * Backs a Blazor listing of purchase orders filtered by an article code range and a date range,
 * together with a report popup flow. The constructor seeds the filter from the session: an empty
 * start code, "ZZZZZZZZZZZZZZZ" as the end code, and the whole year given by the session's
 * exercise code. InitGridAsync hands these values to the facade and wraps the returned queryable
 * in a DevExpress instant-feedback source keyed by the entity's key names. The report flow moves
 * through two popup flags: a validation popup opens first, accepting it swaps to the report popup,
 * and closing hides the report.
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
using MyApp.ComandesCompra.StdGridPlugin.Data.Models;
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
using MyApp.Common.Enums;
using MyApp.Application.Features.ArticleFeatures.Projections;

namespace MyApp.ComandesCompra.StdGridPlugin.Controllers;

public class LlistarComandaCompraPerArticlesController : ILlistarComandaCompraPerArticlesController
{
    #region Readonly properties
    private readonly IStringLocalizer<ComandesCompraTranslation> _trad;
    private readonly ILlistarComandesCompraPerArticlesFacade _facade;
    private readonly IAdsToastService _toastService;
    #endregion

    #region Private properties

    #endregion

    #region public properties

    /// <summary>
    /// Raised only at the end of InitGridAsync.
    /// </summary>
    public event Action? OnStateChanged;
    public EntityInstantFeedbackSource DataSource { get; set; } = null!;
    /// <summary>
    /// Holds just the two filter bounds until the article dropdown first opens.
    /// </summary>
    public IEnumerable<ArticleMinimalRes>? ArticlesDataSource { get; private set; }
    /// <summary>
    /// Stays null until the report-type dropdown first opens.
    /// </summary>
    public List<ReportsComandaCompraPerArticleWrapper>? TipusReportsEnumDataSource { get; private set; }
    public ComandaCompraPkeysReq ComandaCompraPkeysReq { get; set; } = null!;
    public LlistarComandesCompraPerArticlesTabularFilter FilterDto { get; set; } = null!;
    /// <summary>
    /// Starts empty, so GetIsImprimirModelButtonEnabled returns false until it holds at least one
    /// item.
    /// </summary>
    public IReadOnlyList<object> SelComandes { get; set; } = null!;
    private SessioDto SessioDto { get; set; } = null!;
    public IList<EstatFilterInterval> EstatFilterIntervals { get; set; } = null!;
    public ReportsComandaCompraPerArticleEnum SelReport { get; set; }
    public IGrid GridRef { get; set; } = null!;
    public IReadOnlyList<string> KeyFieldNames { get; set; } = null!;
    /// <summary>
    /// Each read returns a new list holding the two print options.
    /// </summary>
    public IList<TipusImpresioEnum> OpcionsImpresio { get => [TipusImpresioEnum.Pantalla, TipusImpresioEnum.Impressora]; }
    #endregion

    #region IsField
    public bool IsLoadingGrid { get; set; } = false;
    public bool IsMostrarReportValidationPopupVisible { get; set; } = false;
    public bool IsReportPopupVisible { get; set; } = false;
    public TipusImpresioEnum OpcioImpresioSel { get; set; } = TipusImpresioEnum.Pantalla;
    #endregion

    /// <summary>
    /// DataIni is 1 January and DataFi 31 December of the year equal to the session's CodiExercici,
    /// since DaysInMonth gives 31 for December. A code outside 1 to 9999 makes the DateTime
    /// constructor throw.
    /// </summary>
    public LlistarComandaCompraPerArticlesController(ILlistarComandesCompraPerArticlesFacade facade,
                               IStringLocalizer<ComandesCompraTranslation> trad,
                               IAdsToastService toastService,
                               IEntityPkeysSvc entityPkeysSvc,
                               ISessioInfoService sessioInfoService)
    {
        _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
        _trad = trad ?? throw new ArgumentNullException("Trad not ijected");
        _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");
        if (entityPkeysSvc is null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
        this.KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ComandaCompra");
        if (sessioInfoService is null) throw new ArgumentNullException("SessioInfoService not ijected");
        SessioDto = sessioInfoService?.GetSessio() ?? throw new Exception("SessioInfoService not ijected");
        FilterDto = new LlistarComandesCompraPerArticlesTabularFilter()
        {
            ArticleIni = new ArticleMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiArticle = string.Empty },
            ArticleFi = new ArticleMinimalRes { CodiEmpresa = SessioDto.CodiEmpresa, CodiArticle = "ZZZZZZZZZZZZZZZ" },
            DataIni = new DateTime(SessioDto.CodiExercici, 1, 1),
            DataFi = new DateTime(SessioDto.CodiExercici, 12, DateTime.DaysInMonth(SessioDto.CodiExercici, 12)),
        };
        ArticlesDataSource = new List<ArticleMinimalRes> { FilterDto.ArticleIni, FilterDto.ArticleFi };
        SelComandes = new List<ObtenirComandesCompraTabularRes>();
        OpcioImpresioSel = TipusImpresioEnum.Pantalla;
        EstatFilterIntervals = [
            new EstatFilterInterval("[Estat] == 0", BuscarTrad("Normal")),
            new EstatFilterInterval("[Estat] == 4", BuscarTrad("Traspassat"))
        ];
    }

    #region COMMON METHODS

    /// <summary>
    /// Sets all three flags together; callers pass the current values for the flags they leave
    /// alone.
    /// </summary>
    private void SetUIFlags(bool isLoadingGrid, bool isMostrarReportValidationPopupVisible, bool isReportPopupVisible)
    {
        this.IsLoadingGrid = isLoadingGrid;
        this.IsMostrarReportValidationPopupVisible = isMostrarReportValidationPopupVisible;
        this.IsReportPopupVisible = isReportPopupVisible;
    }
    #endregion

    #region GRID METHODS

    /// <summary>
    /// A null bound falls back to the same default codes the constructor uses, keeping that end of
    /// the range open. Dates go to the facade unchanged. If the facade throws, IsLoadingGrid stays
    /// true.
    /// </summary>
    public async Task InitGridAsync()
    {
        SetUIFlags(true, IsMostrarReportValidationPopupVisible, IsReportPopupVisible);
        var codiArticleIni = FilterDto.ArticleIni != null ? FilterDto.ArticleIni.CodiArticle : string.Empty;
        var codiArticleFi = FilterDto.ArticleFi != null ? FilterDto.ArticleFi.CodiArticle : "ZZZZZZZZZZZZZZZ";
        var data = await _facade.LoadDataSourceAsync(codiArticleIni, codiArticleFi, FilterDto.DataIni, FilterDto.DataFi);
        DataSource = new EntityInstantFeedbackSource(e =>
        {
            // Key names are joined with ";", so ["A", "B"] gives "A;B".
            e.KeyExpression = string.Join(";", KeyFieldNames);
            e.QueryableSource = data;
        });
        SetUIFlags(false, IsMostrarReportValidationPopupVisible, IsReportPopupVisible);
        OnStateChanged?.Invoke();
    }
    /// <summary>
    /// True only when SelComandes has at least one item.
    /// </summary>
    public bool GetIsImprimirModelButtonEnabled()
    {
        return SelComandes.Any();
    }
    #region Popup

    /// <summary>
    /// Hides only the report popup and leaves the validation flag as it is.
    /// </summary>
    public async Task OnTancarReportAsync()
    {
        SetUIFlags(this.IsLoadingGrid, IsMostrarReportValidationPopupVisible, isReportPopupVisible: false);
        await Task.CompletedTask;
    }
    #endregion
    #region Translations

    public string BuscarTrad(string trad) => _trad[trad];

    #endregion
    #endregion
    #region Grid operations

    /// <summary>
    /// Opens the validation popup and leaves the report popup flag unchanged.
    /// </summary>
    public async Task MostrarReportValidationPopupAsync()
    {
        SetUIFlags(this.IsLoadingGrid, isMostrarReportValidationPopupVisible: true, IsReportPopupVisible);
        await Task.CompletedTask;
    }


    /// <summary>
    /// Hides the validation popup and shows the report popup in a single call, so the two flags
    /// never show both popups at once.
    /// </summary>
    public async Task OnAcceptMostrarReportAsync()
    {
        SetUIFlags(this.IsLoadingGrid, isMostrarReportValidationPopupVisible: false, isReportPopupVisible: true);
        await Task.CompletedTask;
    }

    /// <summary>
    /// Hides the validation popup only; the report popup flag keeps its value.
    /// </summary>
    public async Task OnRejectMostrarReportAsync()
    {
        SetUIFlags(this.IsLoadingGrid, isMostrarReportValidationPopupVisible: false, IsReportPopupVisible);
        await Task.CompletedTask;
    }

    #endregion
    #region Drpdowns

    /// <summary>
    /// Fetches the full article list on every opening; closing does nothing.
    /// </summary>
    public async Task OnDropDownArticleVisibleChangedAsync(bool value)
    {
        if (value)
        {
            ArticlesDataSource = await _facade.ArticleCmbDataAsync();
        }
    }
    public async Task OnDropDownTipusReportsVisibleChangedAsync(bool value)
    {
        if (value)
        {
            TipusReportsEnumDataSource = await _facade.TipusReportsEnumCmbDataAsync();
        }
    }
    #endregion

    #region Dispose

    /// <summary>
    /// The flag turns repeated Dispose calls into no-ops, and Dispose() stops the finalizer from
    /// running afterwards.
    /// </summary>
    private bool _disposed = false;
    ~LlistarComandaCompraPerArticlesController()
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
