// Stand-in for DevExpress Blazor's grid columns and their template contexts: each column registers with its grid.
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor;

public abstract class DxGridColumn : ComponentBase
{
    [CascadingParameter] public DxGrid? Grid { get; set; }
    [Parameter] public string? Width { get; set; }

    protected override void OnInitialized() => Grid?.AddColumn(this);
}

public class DxGridSelectionColumn : DxGridColumn
{
}

public class DxGridDataColumn : DxGridColumn
{
    [Parameter] public string? Caption { get; set; }
    [Parameter] public string FieldName { get; set; } = "";
    [Parameter] public int SortIndex { get; set; } = -1;
    [Parameter] public GridColumnSortOrder SortOrder { get; set; }
    [Parameter] public RenderFragment<GridDataColumnFilterRowCellTemplateContext>? FilterRowCellTemplate { get; set; }
    [Parameter] public RenderFragment<GridDataColumnCellDisplayTemplateContext>? CellDisplayTemplate { get; set; }
    internal CriteriaOperator? FilterCriteria { get; set; }
}

/// <summary>
/// In this stub the context carries only the cell value; DevExpress's context also exposes the data
/// item, display text, column and visible index.
/// </summary>
public class GridDataColumnCellDisplayTemplateContext(object? value)
{
    public object? Value { get; } = value;
}

public class GridDataColumnFilterRowCellTemplateContext(DxGrid grid, DxGridDataColumn column)
{
    public CriteriaOperator? FilterCriteria
    {
        get => column.FilterCriteria;
        set
        {
            column.FilterCriteria = value;
            grid.Refresh();
        }
    }
}
