// Stand-in for DevExpress.Data.Linq.EntityInstantFeedbackSource: holds the queryable that a grid reads its rows from.
namespace DevExpress.Data.Linq;

public class EntityInstantFeedbackSource
{
    public EntityInstantFeedbackSource(Action<EntityInstantFeedbackSource> getQueryable) => getQueryable(this);

    public string KeyExpression { get; set; } = "";
    public IQueryable? QueryableSource { get; set; }
}
