// Stand-in for DevExpress.Data.Filtering.CriteriaOperator: parses a criterion of the form "[Field] == value"
// and decides whether a row fits it.
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering;

public class CriteriaOperator
{
    private readonly string _field;
    private readonly string _value;

    private CriteriaOperator(string field, string value)
    {
        _field = field;
        _value = value;
    }

    public static CriteriaOperator Parse(string criteria)
    {
        var match = Regex.Match(criteria, @"^\s*\[(\w+)\]\s*==\s*'?(.*?)'?\s*$");
        if (!match.Success) throw new FormatException($"Criteria not supported: {criteria}");
        return new CriteriaOperator(match.Groups[1].Value, match.Groups[2].Value);
    }

    // An enum field is compared by its number, as the criteria write it.
    public bool Fit(object row)
    {
        var value = row.GetType().GetProperty(_field)?.GetValue(row);
        return Convert.ToString(value is Enum ? Convert.ToInt64(value) : value, CultureInfo.InvariantCulture) == _value;
    }
}
