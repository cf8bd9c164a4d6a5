// Stand-in for the DevExpress Blazor enums that this project names.
namespace DevExpress.Blazor;

public enum CaptionPosition { Vertical }
public enum TabsRenderMode { OnDemand }
public enum GridColumnSortOrder { Ascending, Descending }
public enum DataEditorClearButtonDisplayMode { Never, Auto }
