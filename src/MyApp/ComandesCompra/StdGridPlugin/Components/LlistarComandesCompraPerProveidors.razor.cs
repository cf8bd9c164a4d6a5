/*
 * Renders a screen that lists purchase orders filtered by a supplier range and a date range, and
 * prints a report for the orders the user picks. The markup is built by hand with
 * RenderTreeBuilder, and every piece of state sits on the inherited Controller, which the
 * component only reads and writes. The filter fields bind to Controller.FilterDto, and the search
 * button hands control to Controller.InitGridAsync to fill the grid. Rows ticked in the grid are
 * written back to Controller.SelComandes. Printing runs in two steps: a confirmation popup that
 * holds the print-type radio group, and then a report popup whose viewer builds the document
 * through GetReportAsync, using the print type chosen in the first step.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.DialogsWindows;
using MyApp.BlazorComponents.Reports;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdGridPlugin.Components;

/// <summary>
/// Markup-only half of the component: all data, loading flags and event handlers come from
/// Controller in LlistarComandesCompraPerProveidorsBase, so behaviour changes belong there and
/// layout changes belong here.
/// </summary>
public class LlistarComandesCompraPerProveidors : LlistarComandesCompraPerProveidorsBase
{
    /// <summary>
    /// Emits three siblings in order: the loading panel wrapping the whole filter form and grid,
    /// the print-confirmation popup, and the report popup. Sequence numbers are fixed literals per
    /// call site so Blazor's diff can match frames between renders; keep them constant and
    /// increasing when adding calls.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Until Controller is assigned, nothing is rendered at all, so none of the nested builders
        // below need their own null checks on Controller.
        if (Controller != null)
        {
            builder.OpenComponent<DxLoadingPanel>(0);
            builder.AddComponentParameter(1, "Visible", Controller.IsLoadingGrid);
            builder.AddComponentParameter(2, "Text", Controller.BuscarTrad("Carregant..."));
            builder.AddComponentParameter(3, "CssClass", "w-100 h-75 mt-2");
            // The form and grid are the panel's content, so while IsLoadingGrid is true the panel
            // covers them rather than replacing them.
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildFilterForm);
            builder.CloseComponent();

            builder.OpenComponent<AdsMessagePopup>(5);
            builder.AddComponentParameter(6, "Visible", Controller.IsMostrarReportValidationPopupVisible);
            builder.AddComponentParameter(7, "Width", "250px");
            builder.AddComponentParameter(8, "HeaderText", Controller.BuscarTrad("Info."));
            builder.AddComponentParameter(9, "PrimaryText", Controller.BuscarTrad("Si"));
            builder.AddComponentParameter(10, "SecondaryText", Controller.BuscarTrad("No"));
            // The popup raises a bool, but the handler is wrapped from a parameterless Func<Task>,
            // so the argument is discarded and only which button was pressed matters.
            builder.AddComponentParameter(11, "OnClickPrimary",
                EventCallback.Factory.Create<bool>(this, new Func<Task>(Controller.OnAcceptMostrarReportAsync)));
            builder.AddComponentParameter(12, "OnClickSecondary",
                EventCallback.Factory.Create<bool>(this, new Func<Task>(Controller.OnRejectMostrarReportAsync)));
            // The popup body is the print-type radio group, so OpcioImpresioSel is already set
            // when OnAcceptMostrarReportAsync runs.
            builder.AddAttribute(13, "ChildContent", (RenderFragment)BuildOpcionsImpresio);
            builder.CloseComponent();

            builder.OpenComponent<AdsReportPopup>(14);
            builder.AddComponentParameter(15, "Visible", Controller.IsReportPopupVisible);
            // OnClosed is handed a plain delegate rather than an EventCallback, so it is up to
            // AdsReportPopup when and how it is invoked.
            builder.AddComponentParameter(16, "OnClosed", new Func<Task>(Controller.OnTancarReportAsync));
            // The viewer is built as child content, so it is only rendered as part of this popup's
            // content.
            builder.AddAttribute(17, "ChildContent", (RenderFragment)BuildReportViewer);
            builder.CloseComponent();
        }
    }

    private void BuildFilterForm(RenderTreeBuilder builder)
    {
        // FilterDto is the EditForm model, so the Expression parameters on the editors below must
        // point at members of that same object for the form's field tracking to line up.
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "Model", Controller.FilterDto);
        // The EditContext passed in is unused; the layout reads FilterDto through Controller
        // instead.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(formContext => BuildFormLayout));
        builder.CloseComponent();
    }

    private void BuildFormLayout(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayout>(0);
        builder.AddComponentParameter(1, "CaptionPosition", CaptionPosition.Vertical);
        builder.AddComponentParameter(2, "CssClass", "w-100");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildFormLayoutContent);
        builder.CloseComponent();
    }

    private void BuildFormLayoutContent(RenderTreeBuilder builder)
    {
        // A full-width group holding the filter header and the row of filter editors, followed by
        // a second full-width item that holds the grid.
        builder.OpenComponent<DxFormLayoutGroup>(0);
        builder.AddComponentParameter(1, "ColSpanMd", 12);
        // The group info argument is ignored; the header is always the same translated caption.
        builder.AddAttribute(2, "HeaderTemplate", (RenderFragment<IFormLayoutGroupInfo>)(groupInfo => BuildFilterHeader));
        builder.AddAttribute(3, "Items", (RenderFragment)BuildFilterItems);
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(4);
        builder.AddComponentParameter(5, "ColSpanMd", 12);
        builder.AddComponentParameter(6, "Caption", "");
        // The grid sits inside the EditForm and under the loading panel, so it is hidden by the
        // panel along with the filters.
        builder.AddAttribute(7, "ChildContent", (RenderFragment<object>)(item => BuildGrid));
        builder.CloseComponent();
    }

    private void BuildFilterHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "p-2 border-bottom");
        builder.OpenElement(2, "em");
        builder.AddContent(3, Controller.BuscarTrad("Filtre"));
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Lays out one row of filters: two supplier combos of width 2, two date editors of width 1 and
    /// a button cell of width 2, giving 8 of the 12 medium-screen columns.
    /// </summary>
    private void BuildFilterItems(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdsFormLayoutItem>(0);
        builder.AddComponentParameter(1, "Caption", Controller.BuscarTrad("De proveidor"));
        builder.AddComponentParameter(2, "ColSpanMd", 2);
        builder.AddComponentParameter(3, "CaptionCssClass", "required-caption");
        // Start-of-range supplier. Both supplier combos share ProveidorsDataSource and the same
        // drop-down handler, so the list is loaded once for both.
        builder.AddAttribute(4, "ChildContent", (RenderFragment<object>)(item => comboBuilder =>
        {
            comboBuilder.OpenComponent<AdsComboBox<ProveidorMinimalRes, ProveidorMinimalRes>>(0);
            comboBuilder.AddAttribute(1, "id", "deproveidor_combobox");
            comboBuilder.AddComponentParameter(2, "Data", Controller.ProveidorsDataSource);
            comboBuilder.AddComponentParameter(3, "DropDownVisibleChanged",
                EventCallback.Factory.Create<bool>(this, (bool value) => Controller.OnDropDownProveidorVisibleChangedAsync(value)));
            comboBuilder.AddComponentParameter(4, "TextFieldFormatString", "{0} {1}");
            // Value, ValueChanged and Expression form a manual two-way binding on
            // FilterDto.ProveidorIni; the change callback writes straight into the DTO with no
            // checks.
            comboBuilder.AddComponentParameter(5, "Value", Controller.FilterDto.ProveidorIni);
            comboBuilder.AddComponentParameter(6, "ValueChanged",
                EventCallback.Factory.Create<ProveidorMinimalRes>(this, (ProveidorMinimalRes value) => Controller.FilterDto.ProveidorIni = value));
            comboBuilder.AddComponentParameter(7, "Expression",
                (Expression<Func<ProveidorMinimalRes>>)(() => Controller.FilterDto.ProveidorIni));
            // Column layout shared with the end-of-range combo; see BuildProveidorColumns.
            comboBuilder.AddComponentParameter(8, "Columns", (RenderFragment)BuildProveidorColumns);
            comboBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(5);
        builder.AddComponentParameter(6, "Caption", Controller.BuscarTrad("A proveidor"));
        builder.AddComponentParameter(7, "ColSpanMd", 2);
        builder.AddComponentParameter(8, "CaptionCssClass", "required-caption");
        // End-of-range supplier. It is identical to the start combo except for the element id and
        // the bound member.
        builder.AddAttribute(9, "ChildContent", (RenderFragment<object>)(item => comboBuilder =>
        {
            comboBuilder.OpenComponent<AdsComboBox<ProveidorMinimalRes, ProveidorMinimalRes>>(0);
            comboBuilder.AddAttribute(1, "id", "aproveidor_combobox");
            comboBuilder.AddComponentParameter(2, "Data", Controller.ProveidorsDataSource);
            comboBuilder.AddComponentParameter(3, "DropDownVisibleChanged",
                EventCallback.Factory.Create<bool>(this, (bool value) => Controller.OnDropDownProveidorVisibleChangedAsync(value)));
            comboBuilder.AddComponentParameter(4, "TextFieldFormatString", "{0} {1}");
            comboBuilder.AddComponentParameter(5, "Value", Controller.FilterDto.ProveidorFi);
            comboBuilder.AddComponentParameter(6, "ValueChanged",
                EventCallback.Factory.Create<ProveidorMinimalRes>(this, (ProveidorMinimalRes value) => Controller.FilterDto.ProveidorFi = value));
            // Same binding as the start supplier, but it targets ProveidorFi. Keep Value,
            // ValueChanged and Expression on the same member.
            comboBuilder.AddComponentParameter(7, "Expression",
                (Expression<Func<ProveidorMinimalRes>>)(() => Controller.FilterDto.ProveidorFi));
            comboBuilder.AddComponentParameter(8, "Columns", (RenderFragment)BuildProveidorColumns);
            comboBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(10);
        builder.AddComponentParameter(11, "Caption", Controller.BuscarTrad("De data"));
        builder.AddComponentParameter(12, "ColSpanMd", 1);
        // Start date of the range, bound two-way to FilterDto.DataIni. Its type is the
        // non-nullable DateTime, so the field always holds a value.
        builder.AddAttribute(13, "ChildContent", (RenderFragment<object>)(item => dateBuilder =>
        {
            dateBuilder.OpenComponent<AdsDateEdit<DateTime>>(0);
            dateBuilder.AddAttribute(1, "id", "dedata_dateedit");
            dateBuilder.AddComponentParameter(2, "Date", Controller.FilterDto.DataIni);
            dateBuilder.AddComponentParameter(3, "DateChanged",
                EventCallback.Factory.Create<DateTime>(this, (DateTime value) => Controller.FilterDto.DataIni = value));
            dateBuilder.AddComponentParameter(4, "DateExpression",
                (Expression<Func<DateTime>>)(() => Controller.FilterDto.DataIni));
            dateBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(14);
        builder.AddComponentParameter(15, "Caption", Controller.BuscarTrad("A data"));
        builder.AddComponentParameter(16, "ColSpanMd", 1);
        // End date of the range, bound the same way to FilterDto.DataFi.
        builder.AddAttribute(17, "ChildContent", (RenderFragment<object>)(item => dateBuilder =>
        {
            dateBuilder.OpenComponent<AdsDateEdit<DateTime>>(0);
            dateBuilder.AddAttribute(1, "id", "adata_dateedit");
            dateBuilder.AddComponentParameter(2, "Date", Controller.FilterDto.DataFi);
            dateBuilder.AddComponentParameter(3, "DateChanged",
                EventCallback.Factory.Create<DateTime>(this, (DateTime value) => Controller.FilterDto.DataFi = value));
            dateBuilder.AddComponentParameter(4, "DateExpression",
                (Expression<Func<DateTime>>)(() => Controller.FilterDto.DataFi));
            dateBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(18);
        builder.AddComponentParameter(19, "Caption", "");
        builder.AddComponentParameter(20, "ColSpanMd", 2);
        // The search and print buttons share one layout cell, with an empty caption so that they
        // line up with the captioned editors.
        builder.AddAttribute(21, "ChildContent", (RenderFragment<object>)(item => buttonBuilder =>
        {
            buttonBuilder.OpenComponent<DxButton>(0);
            buttonBuilder.AddComponentParameter(1, "Text", Controller.BuscarTrad("Buscar"));
            // Search only triggers Controller.InitGridAsync. Loading the grid from the current
            // FilterDto values happens in the controller.
            buttonBuilder.AddComponentParameter(2, "Click",
                EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Controller.InitGridAsync)));
            buttonBuilder.CloseComponent();

            buttonBuilder.OpenComponent<DxButton>(3);
            buttonBuilder.AddComponentParameter(4, "Text", Controller.BuscarTrad("Imprimir"));
            // Enabled is read from the controller each time this fragment renders, so its value
            // depends on when the component re-renders after a selection or search.
            buttonBuilder.AddComponentParameter(5, "Enabled", Controller.GetIsImprimirModelButtonEnabled());
            // Print does not open the report directly: it opens the confirmation popup, and the
            // report follows from the popup's accept handler.
            buttonBuilder.AddComponentParameter(6, "Click",
                EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Controller.MostrarReportValidationPopupAsync)));
            buttonBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Used by both supplier combos. FieldName strings are resolved by name against
    /// ProveidorMinimalRes, so renaming those properties breaks the columns without a compile
    /// error.
    /// </summary>
    private void BuildProveidorColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxListEditorColumn>(0);
        builder.AddComponentParameter(1, "FieldName", "CodiProveidor");
        builder.AddComponentParameter(2, "Caption", Controller.BuscarTrad("Codi"));
        builder.CloseComponent();

        builder.OpenComponent<DxListEditorColumn>(3);
        builder.AddComponentParameter(4, "FieldName", "NomFiscal");
        builder.AddComponentParameter(5, "Caption", Controller.BuscarTrad("Descripció"));
        builder.CloseComponent();
    }

    private void BuildGrid(RenderTreeBuilder builder)
    {
        // KeyFieldNames comes from the controller, and it identifies rows for the selection held
        // in SelComandes.
        builder.OpenComponent<AdsGrid>(0);
        builder.AddComponentParameter(1, "Data", Controller.DataSource);
        builder.AddComponentParameter(2, "KeyFieldNames", Controller.KeyFieldNames);
        builder.AddComponentParameter(3, "SelectedDataItems", Controller.SelComandes);
        // Selection is two-way: the grid reports every change and the list is stored on the
        // controller, so print handlers read SelComandes rather than querying the grid.
        builder.AddComponentParameter(4, "SelectedDataItemsChanged",
            EventCallback.Factory.Create<IReadOnlyList<object>>(this, (IReadOnlyList<object> value) => Controller.SelComandes = value));
        builder.AddAttribute(5, "Columns", (RenderFragment)BuildGridColumns);
        // Stores the grid instance on the controller so that controller code can call grid
        // methods. The capture happens once the grid is rendered, so GridRef is unset before the
        // first render.
        builder.AddComponentReferenceCapture(6, gridRef => Controller.GridRef = (AdsGrid)gridRef);
        builder.CloseComponent();
    }

    private void BuildGridColumns(RenderTreeBuilder builder)
    {
        // Checkbox column that drives SelectedDataItems.
        builder.OpenComponent<DxGridSelectionColumn>(0);
        builder.AddComponentParameter(1, "Width", "80px");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(2);
        builder.AddComponentParameter(3, "Caption", Controller.BuscarTrad("Nº comanda"));
        builder.AddComponentParameter(4, "FieldName", "CodiComanda");
        builder.AddComponentParameter(5, "Width", "100px");
        // Initial sort is by order number, descending, so with codes 10, 11 and 12 the grid shows
        // 12 first.
        builder.AddComponentParameter(6, "SortIndex", 0);
        builder.AddComponentParameter(7, "SortOrder", GridColumnSortOrder.Descending);
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(8);
        builder.AddComponentParameter(9, "Caption", Controller.BuscarTrad("Data"));
        builder.AddComponentParameter(10, "FieldName", "Data");
        builder.AddComponentParameter(11, "Width", "85px");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(12);
        builder.AddComponentParameter(13, "Caption", Controller.BuscarTrad("Estat"));
        builder.AddComponentParameter(14, "FieldName", "Estat");
        builder.AddComponentParameter(15, "Width", "100px");
        // The filter-row cell for this column is replaced by a combo of predefined intervals; see
        // BuildEstatFilter.
        builder.AddAttribute(16, "FilterRowCellTemplate",
            (RenderFragment<GridDataColumnFilterRowCellTemplateContext>)BuildEstatFilter);
        // Each state value is shown through BuscarTrad, so the stored value acts as a translation
        // key. A null cell value reaches BuscarTrad as null.
        builder.AddAttribute(17, "CellDisplayTemplate",
            (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(cellContext => cellBuilder =>
                cellBuilder.AddContent(0, Controller.BuscarTrad(cellContext?.Value?.ToString()))));
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(18);
        builder.AddComponentParameter(19, "Caption", Controller.BuscarTrad("Magatzem"));
        builder.AddComponentParameter(20, "FieldName", "CodiMagatzem");
        builder.AddComponentParameter(21, "Width", "110px");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(22);
        builder.AddComponentParameter(23, "Caption", Controller.BuscarTrad("Proveidor"));
        builder.AddComponentParameter(24, "FieldName", "CodiProveidor");
        builder.AddComponentParameter(25, "Width", "100px");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(26);
        builder.AddComponentParameter(27, "Caption", Controller.BuscarTrad("Nom"));
        builder.AddComponentParameter(28, "FieldName", "NomFiscal");
        // Fixed widths on the other columns let the name column take whatever width is left over.
        builder.AddComponentParameter(29, "Width", "100%");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(30);
        builder.AddComponentParameter(31, "Caption", Controller.BuscarTrad("Referència"));
        builder.AddComponentParameter(32, "FieldName", "Referencia");
        builder.AddComponentParameter(33, "Width", "110px");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(34);
        builder.AddComponentParameter(35, "Caption", Controller.BuscarTrad("Total"));
        builder.AddComponentParameter(36, "FieldName", "ImportTotalAmbMask");
        builder.AddComponentParameter(37, "Width", "110px");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(38);
        builder.AddComponentParameter(39, "Caption", Controller.BuscarTrad("Moneda"));
        builder.AddComponentParameter(40, "FieldName", "CodiMoneda");
        builder.AddComponentParameter(41, "Width", "110px");
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds a fresh fragment per filter-row context. Each EstatFilterInterval supplies its
    /// Criteria as the value and its DisplayText as the label, and picking one writes that
    /// CriteriaOperator into filterContext.FilterCriteria.
    /// </summary>
    private RenderFragment BuildEstatFilter(GridDataColumnFilterRowCellTemplateContext filterContext) => builder =>
    {
        builder.OpenComponent<DxComboBox<EstatFilterInterval, CriteriaOperator>>(0);
        builder.AddComponentParameter(1, "Data", Controller.EstatFilterIntervals);
        builder.AddComponentParameter(2, "ValueFieldName", "Criteria");
        builder.AddComponentParameter(3, "TextFieldName", "DisplayText");
        // The clear button lets the user reset the value and so clear the column filter.
        builder.AddComponentParameter(4, "ClearButtonDisplayMode", DataEditorClearButtonDisplayMode.Auto);
        // Reading the current criteria back from the context keeps the combo in step with the
        // grid's own filter state.
        builder.AddComponentParameter(5, "Value", filterContext.FilterCriteria);
        builder.AddComponentParameter(6, "ValueChanged",
            EventCallback.Factory.Create<CriteriaOperator>(this, (CriteriaOperator value) => filterContext.FilterCriteria = value));
        builder.AddComponentParameter(7, "Expression",
            (Expression<Func<CriteriaOperator>>)(() => filterContext.FilterCriteria));
        builder.CloseComponent();
    };

    /// <summary>
    /// Content of the confirmation popup: a single radio group over Controller.OpcionsImpresio,
    /// bound two-way to OpcioImpresioSel.
    /// </summary>
    private void BuildOpcionsImpresio(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayout>(0);
        builder.AddComponentParameter(1, "CaptionPosition", CaptionPosition.Vertical);
        builder.AddComponentParameter(2, "CssClass", "w-100");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(layoutBuilder =>
        {
            layoutBuilder.OpenComponent<AdsFormLayoutItem>(0);
            layoutBuilder.AddComponentParameter(1, "Caption", Controller.BuscarTrad("Selecciona tipus d'impresió"));
            layoutBuilder.AddComponentParameter(2, "ColSpanMd", 12);
            layoutBuilder.AddAttribute(3, "ChildContent", (RenderFragment<object>)(item => radioBuilder =>
            {
                // Item and value types are both TipusImpresioEnum, so the selected enum value
                // itself is stored.
                radioBuilder.OpenComponent<DxRadioGroup<TipusImpresioEnum, TipusImpresioEnum>>(0);
                radioBuilder.AddComponentParameter(1, "Data", Controller.OpcionsImpresio);
                radioBuilder.AddComponentParameter(2, "SelectedItem", Controller.OpcioImpresioSel);
                radioBuilder.AddComponentParameter(3, "SelectedItemChanged",
                    EventCallback.Factory.Create<TipusImpresioEnum>(this, (TipusImpresioEnum value) => Controller.OpcioImpresioSel = value));
                radioBuilder.AddComponentParameter(4, "SelectedItemExpression",
                    (Expression<Func<TipusImpresioEnum>>)(() => Controller.OpcioImpresioSel));
                radioBuilder.CloseComponent();
            }));
            layoutBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The viewer is handed the inherited GetReportAsync as its report factory, together with the
    /// print type chosen in the confirmation popup. A change to OpcioImpresioSel therefore only
    /// reaches the viewer on a render after the radio selection.
    /// </summary>
    private void BuildReportViewer(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DocumentReportViewer>(0);
        builder.AddComponentParameter(1, "OnGetReportAsync", new Func<Task<XtraReport>>(GetReportAsync));
        builder.AddComponentParameter(2, "OpcioImpresio", Controller.OpcioImpresioSel);
        builder.CloseComponent();
    }
}
