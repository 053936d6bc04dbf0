// A plain stand-in for DevExpress.Data (the data controller of grids and filter criteria), written from the
// project's callers. The data controller reads rows from a list or list source, filters them by a criteria
// text and sorts them; the criteria language covers what the project writes: [Field] = 'text', comparisons,
// And/Or/Not, Is Null, Like, In and the functions Contains, StartsWith and EndsWith.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.Data.Filtering;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    public interface IDataColumnInfo
    {
        string Caption { get; }
        string FieldName { get; }
        Type FieldType { get; }
    }

    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryProcess SummaryProcess { get; set; }
        public object FieldValue { get; set; }
        public object TotalValue { get; set; }
        public object Item { get; set; }
        public int RowHandle { get; set; }
    }

    public class CustomSummaryExistEventArgs : EventArgs
    {
        public object Item { get; set; }
        public bool Exists { get; set; } = true;
    }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
    public delegate void CustomSummaryExistEventHandler(object sender, CustomSummaryExistEventArgs e);

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, -1) { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>
    /// Rows of a list source, as the view shows them: the visible rows (filtered and sorted) are numbered by
    /// row handle 0..VisibleCount-1, each pointing at its list source row.
    /// </summary>
    public class BaseGridController
    {
        private object dataSource;
        private IList list;
        private PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
        private List<int> visibleRows = new List<int>();
        private int updateCount;

        public event EventHandler ListChanged;

        /// <summary>Reads an unbound value (list source row, field name) for the view.</summary>
        public Func<int, string, object> UnboundValueGetter { get; set; }
        public Action<int, string, object> UnboundValueSetter { get; set; }
        public Predicate<int> CustomRowFilter { get; set; }
        public Comparison<int> SortComparison { get; set; }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (list is IBindingList old) old.ListChanged -= OnListChanged;
                dataSource = value;
                list = GetList(value);
                if (list is IBindingList bl) bl.ListChanged += OnListChanged;
                properties = list is ITypedList tl ? tl.GetItemProperties(null) : GetItemProperties(list);
                RefreshData();
            }
        }

        public IList ListSource { get { return list; } }
        public PropertyDescriptorCollection Columns { get { return properties; } }
        public int ListSourceRowCount { get { return list?.Count ?? 0; } }
        public int VisibleCount { get { return visibleRows.Count; } }
        public CriteriaOperator FilterCriteria { get; set; }
        public bool IsUpdateLocked { get { return updateCount > 0; } }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) RefreshData(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }

        /// <summary>Filters and sorts the list source rows again.</summary>
        public void RefreshData()
        {
            if (updateCount > 0) return;
            var rows = new List<int>();
            for (int i = 0; i < ListSourceRowCount; i++)
                if (IsRowFit(i)) rows.Add(i);
            if (SortComparison != null) rows = rows.OrderBy(r => r, Comparer<int>.Create(SortComparison)).ToList();
            visibleRows = rows;
            ListChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool IsRowFit(int listSourceRow)
        {
            if (CustomRowFilter != null && !CustomRowFilter(listSourceRow)) return false;
            return ReferenceEquals(FilterCriteria, null) || FilterCriteria.Fit(name => GetListSourceRowValue(listSourceRow, name));
        }

        public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < visibleRows.Count; }
        public int GetListSourceRowIndex(int rowHandle) { return IsValidRowHandle(rowHandle) ? visibleRows[rowHandle] : -1; }
        public int GetControllerRow(int listSourceRow) { return visibleRows.IndexOf(listSourceRow); }
        public object GetRow(int rowHandle) { int i = GetListSourceRowIndex(rowHandle); return i >= 0 ? list[i] : null; }
        public object GetListSourceRow(int listSourceRow) { return listSourceRow >= 0 && listSourceRow < ListSourceRowCount ? list[listSourceRow] : null; }
        public object GetRowValue(int rowHandle, string fieldName) { return GetListSourceRowValue(GetListSourceRowIndex(rowHandle), fieldName); }

        public object GetListSourceRowValue(int listSourceRow, string fieldName)
        {
            object row = GetListSourceRow(listSourceRow);
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            PropertyDescriptor p = FindProperty(row, fieldName);
            if (p != null) return p.GetValue(row);
            return UnboundValueGetter?.Invoke(listSourceRow, fieldName);
        }

        public void SetRowValue(int rowHandle, string fieldName, object value)
        {
            int listSourceRow = GetListSourceRowIndex(rowHandle);
            object row = GetListSourceRow(listSourceRow);
            if (row == null) return;
            PropertyDescriptor p = FindProperty(row, fieldName);
            if (p != null && !p.IsReadOnly) p.SetValue(row, ConvertValue(value, p.PropertyType));
            else if (p == null) UnboundValueSetter?.Invoke(listSourceRow, fieldName, value);
        }

        /// <summary>Unbound fields, numbered after the list source's fields.</summary>
        private readonly List<string> unboundFields = new List<string>();

        public int GetColumnHandle(string fieldName)
        {
            PropertyDescriptor p = string.IsNullOrEmpty(fieldName) ? null : properties.Find(fieldName, false);
            if (p != null) return properties.IndexOf(p);
            if (string.IsNullOrEmpty(fieldName)) return -1;
            if (!unboundFields.Contains(fieldName)) unboundFields.Add(fieldName);
            return properties.Count + unboundFields.IndexOf(fieldName);
        }

        public string GetColumnFieldName(int columnHandle)
        {
            if (columnHandle >= 0 && columnHandle < properties.Count) return properties[columnHandle].Name;
            columnHandle -= properties.Count;
            return columnHandle >= 0 && columnHandle < unboundFields.Count ? unboundFields[columnHandle] : null;
        }

        public void SetRowValue(int rowHandle, int columnHandle, object value) { SetRowValue(rowHandle, GetColumnFieldName(columnHandle), value); }

        public Type GetFieldType(string fieldName) { PropertyDescriptor p = fieldName != null ? properties.Find(fieldName, false) : null; return p?.PropertyType ?? typeof(object); }

        private PropertyDescriptor FindProperty(object row, string fieldName)
        {
            return properties.Find(fieldName, false) ?? (row is ICustomTypeDescriptor ? null : TypeDescriptor.GetProperties(row).Find(fieldName, false));
        }

        internal static object ConvertValue(object value, Type type)
        {
            if (value == null || value is DBNull || type.IsInstanceOfType(value)) return value;
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            try { return t.IsEnum ? Enum.ToObject(t, value is string s ? Enum.Parse(t, s) : value) : Convert.ChangeType(value, t, CultureInfo.CurrentCulture); }
            catch (Exception) { return value; }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted)
                properties = list is ITypedList tl ? tl.GetItemProperties(null) : GetItemProperties(list);
            RefreshData();
        }

        private static IList GetList(object source)
        {
            if (source is IListSource ls) return ls.GetList();
            if (source is IList l) return l;
            if (source is IEnumerable e) return e.Cast<object>().ToList();
            return null;
        }

        private static PropertyDescriptorCollection GetItemProperties(IList list)
        {
            if (list == null) return new PropertyDescriptorCollection(null);
            Type itemType = list.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
            if (itemType != null && itemType != typeof(object)) return TypeDescriptor.GetProperties(itemType);
            return list.Count > 0 && list[0] != null ? TypeDescriptor.GetProperties(list[0]) : new PropertyDescriptorCollection(null);
        }
    }
}

namespace DevExpress.Data.Filtering
{
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like }
    public enum GroupOperatorType { And, Or }
    public enum UnaryOperatorType { Not, IsNull, Minus, Plus }
    /// <summary>
    /// Only these functions exist in this stub. DevExpress's criteria language has more, such as
    /// Iif or Substring, and text calling them fails here with "a known function expected".
    /// </summary>
    public enum FunctionOperatorType { None, Contains, StartsWith, EndsWith, IsNullOrEmpty, Upper, Lower, Len, Trim }

    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
        public CriteriaOperatorCollection() { }
        public CriteriaOperatorCollection(IEnumerable<CriteriaOperator> items) : base(items) { }
    }

    /// <summary>A filter criterion; its text form can be parsed back.</summary>
    public abstract class CriteriaOperator
    {
        public static CriteriaOperator Parse(string text, params object[] parameters) { return string.IsNullOrWhiteSpace(text) ? null : new CriteriaParser(text, parameters).ParseAll(); }
        public static string ToString(CriteriaOperator criteria) { return ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString(); }
        public static CriteriaOperator And(params CriteriaOperator[] operands) { return GroupOperator.Combine(GroupOperatorType.And, operands); }
        public static CriteriaOperator Or(params CriteriaOperator[] operands) { return GroupOperator.Combine(GroupOperatorType.Or, operands); }
        public static implicit operator CriteriaOperator(string value) { return new OperandValue(value); }
        public static implicit operator CriteriaOperator(int value) { return new OperandValue(value); }
        public static implicit operator CriteriaOperator(bool value) { return new OperandValue(value); }
        public static implicit operator CriteriaOperator(double value) { return new OperandValue(value); }

        /// <summary>Evaluates the criterion with the row's field values.</summary>
        public abstract object Evaluate(Func<string, object> field);
        public bool Fit(Func<string, object> field) { object v = Evaluate(field); return v is bool b && b; }
        public override bool Equals(object obj) { return obj is CriteriaOperator c && c.ToString() == ToString(); }
        public override int GetHashCode() { return ToString().GetHashCode(); }

        internal static string Wrap(CriteriaOperator op) { return op is GroupOperator || op is BinaryOperator ? "(" + op + ")" : op?.ToString() ?? "?"; }

        internal static int Compare(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            if (a.GetType() != b.GetType() && !(a is string && b is string))
            {
                object bc = BaseGridController.ConvertValue(b, a.GetType());
                if (a.GetType().IsInstanceOfType(bc) && a is IComparable ca) return ca.CompareTo(bc);
                return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.Ordinal);
            }
            return a is IComparable c ? c.CompareTo(b) : string.Compare(a.ToString(), b.ToString(), StringComparison.Ordinal);
        }

        internal static bool IsNumber(object v) { return v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long || v is ulong || v is float || v is double || v is decimal; }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public override object Evaluate(Func<string, object> field) { return field(PropertyName); }
        public override string ToString() { return "[" + PropertyName + "]"; }
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        public override object Evaluate(Func<string, object> field) { return Value; }

        public override string ToString()
        {
            if (Value == null) return "?";
            if (Value is string s) return "'" + s.Replace("'", "''") + "'";
            if (Value is bool b) return b ? "True" : "False";
            if (Value is DateTime d) return "#" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
            if (Value is Enum) return "'" + Value + "'";
            return Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator() { }
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type) { LeftOperand = left; RightOperand = right; OperatorType = type; }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type) : this(new OperandProperty(propertyName), new OperandValue(value), type) { }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }

        public override object Evaluate(Func<string, object> field)
        {
            object l = LeftOperand?.Evaluate(field), r = RightOperand?.Evaluate(field);
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal: return Compare(l, r) == 0;
                case BinaryOperatorType.NotEqual: return Compare(l, r) != 0;
                case BinaryOperatorType.Greater: return Compare(l, r) > 0;
                case BinaryOperatorType.Less: return Compare(l, r) < 0;
                case BinaryOperatorType.LessOrEqual: return Compare(l, r) <= 0;
                case BinaryOperatorType.GreaterOrEqual: return Compare(l, r) >= 0;
                default:
                    string pattern = "^" + System.Text.RegularExpressions.Regex.Escape(Convert.ToString(r)).Replace("%", ".*").Replace("_", ".") + "$";
                    return l != null && System.Text.RegularExpressions.Regex.IsMatch(Convert.ToString(l), pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            }
        }

        public override string ToString()
        {
            string[] ops = { "=", "<>", ">", "<", "<=", ">=", "Like" };
            return Wrap(LeftOperand) + " " + ops[(int)OperatorType] + " " + Wrap(RightOperand);
        }
    }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator() { }
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands) { OperatorType = type; Operands.AddRange(operands.Where(o => !ReferenceEquals(o, null))); }
        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            var list = operands.Where(o => !ReferenceEquals(o, null)).ToList();
            return list.Count == 0 ? null : list.Count == 1 ? list[0] : new GroupOperator(type, list);
        }

        public override object Evaluate(Func<string, object> field)
        {
            return OperatorType == GroupOperatorType.And ? Operands.All(o => o.Fit(field)) : Operands.Any(o => o.Fit(field));
        }

        public override string ToString() { return string.Join(" " + OperatorType + " ", Operands.Select(Wrap)); }
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand) { OperatorType = type; Operand = operand; }
        public UnaryOperatorType OperatorType { get; set; }
        public CriteriaOperator Operand { get; set; }

        public override object Evaluate(Func<string, object> field)
        {
            object v = Operand?.Evaluate(field);
            switch (OperatorType)
            {
                case UnaryOperatorType.Not: return !(v is bool b && b);
                case UnaryOperatorType.IsNull: return v == null || v is DBNull;
                case UnaryOperatorType.Minus: return v == null ? null : -Convert.ToDecimal(v);
                default: return v;
            }
        }

        public override string ToString()
        {
            switch (OperatorType)
            {
                case UnaryOperatorType.Not: return "Not " + Wrap(Operand);
                case UnaryOperatorType.IsNull: return Wrap(Operand) + " Is Null";
                case UnaryOperatorType.Minus: return "-" + Wrap(Operand);
                default: return Wrap(Operand);
            }
        }
    }

    public class InOperator : CriteriaOperator
    {
        public InOperator() { }
        public InOperator(CriteriaOperator left, IEnumerable<CriteriaOperator> operands) { LeftOperand = left; Operands.AddRange(operands); }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public override object Evaluate(Func<string, object> field) { object l = LeftOperand?.Evaluate(field); return Operands.Any(o => Compare(l, o.Evaluate(field)) == 0); }
        public override string ToString() { return Wrap(LeftOperand) + " In (" + string.Join(", ", Operands.Select(Wrap)) + ")"; }
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator() { }
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) { OperatorType = type; Operands.AddRange(operands); }
        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        public override object Evaluate(Func<string, object> field)
        {
            string a = Operands.Count > 0 ? Convert.ToString(Operands[0].Evaluate(field), CultureInfo.CurrentCulture) : null;
            string b = Operands.Count > 1 ? Convert.ToString(Operands[1].Evaluate(field), CultureInfo.CurrentCulture) : null;
            switch (OperatorType)
            {
                case FunctionOperatorType.Contains: return a != null && b != null && a.IndexOf(b, StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FunctionOperatorType.StartsWith: return a != null && b != null && a.StartsWith(b, StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.EndsWith: return a != null && b != null && a.EndsWith(b, StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.IsNullOrEmpty: return string.IsNullOrEmpty(a);
                case FunctionOperatorType.Upper: return a?.ToUpper();
                case FunctionOperatorType.Lower: return a?.ToLower();
                case FunctionOperatorType.Len: return a?.Length;
                case FunctionOperatorType.Trim: return a?.Trim();
                default: return null;
            }
        }

        public override string ToString() { return OperatorType + "(" + string.Join(", ", Operands.Select(o => o?.ToString() ?? "?")) + ")"; }
    }

    /// <summary>Makes a criterion readable for the user; the stand-in gives its text form.</summary>
    public static class LocalaizableCriteriaToStringProcessor
    {
        /// <summary>
        /// The localizer argument is ignored, so the result keeps the raw criteria syntax.
        /// DevExpress's processor gives localized display wording instead.
        /// </summary>
        public static string Process(object localizer, CriteriaOperator criteria) { return CriteriaOperator.ToString(criteria); }
    }

    /// <summary>Reads the criteria text form.</summary>
    internal class CriteriaParser
    {
        private readonly string text;
        private readonly object[] parameters;
        private int pos, parameterIndex;

        public CriteriaParser(string text, object[] parameters) { this.text = text; this.parameters = parameters ?? new object[0]; }

        public CriteriaOperator ParseAll()
        {
            CriteriaOperator result = ParseOr();
            SkipSpace();
            if (pos < text.Length) throw new FormatException("Unexpected '" + text.Substring(pos) + "' in criteria '" + text + "'.");
            return result;
        }

        private CriteriaOperator ParseOr()
        {
            var items = new List<CriteriaOperator> { ParseAnd() };
            while (TakeWord("Or") || Take("||")) items.Add(ParseAnd());
            return items.Count == 1 ? items[0] : new GroupOperator(GroupOperatorType.Or, items);
        }

        private CriteriaOperator ParseAnd()
        {
            var items = new List<CriteriaOperator> { ParseNot() };
            while (TakeWord("And") || Take("&&")) items.Add(ParseNot());
            return items.Count == 1 ? items[0] : new GroupOperator(GroupOperatorType.And, items);
        }

        private CriteriaOperator ParseNot()
        {
            if (TakeWord("Not") || Take("!")) return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            CriteriaOperator left = ParsePrimary();
            string[] ops = { "<>", "!=", "<=", ">=", "==", "=", "<", ">" };
            BinaryOperatorType[] types = { BinaryOperatorType.NotEqual, BinaryOperatorType.NotEqual, BinaryOperatorType.LessOrEqual, BinaryOperatorType.GreaterOrEqual, BinaryOperatorType.Equal, BinaryOperatorType.Equal, BinaryOperatorType.Less, BinaryOperatorType.Greater };
            for (int i = 0; i < ops.Length; i++)
                if (Take(ops[i])) return new BinaryOperator(left, ParsePrimary(), types[i]);
            if (TakeWord("Like")) return new BinaryOperator(left, ParsePrimary(), BinaryOperatorType.Like);
            if (TakeWord("Is"))
            {
                bool not = TakeWord("Not");
                Expect(TakeWord("Null"), "Null");
                var isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            if (TakeWord("In"))
            {
                Expect(Take("("), "(");
                var items = new List<CriteriaOperator>();
                if (!Take(")")) { do items.Add(ParsePrimary()); while (Take(",")); Expect(Take(")"), ")"); }
                return new InOperator(left, items);
            }
            return left;
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipSpace();
            if (pos >= text.Length) throw new FormatException("Criteria '" + text + "' ends too early.");
            char c = text[pos];
            if (Take("(")) { CriteriaOperator inner = ParseOr(); Expect(Take(")"), ")"); return inner; }
            if (c == '[') { int end = text.IndexOf(']', pos); Expect(end > pos, "]"); string name = text.Substring(pos + 1, end - pos - 1); pos = end + 1; return new OperandProperty(name); }
            if (c == '\'') return new OperandValue(ReadString());
            if (c == '?') { pos++; return new OperandValue(parameterIndex < parameters.Length ? parameters[parameterIndex++] : null); }
            if (c == '#') { int end = text.IndexOf('#', pos + 1); Expect(end > pos, "#"); string d = text.Substring(pos + 1, end - pos - 1); pos = end + 1; return new OperandValue(DateTime.Parse(d, CultureInfo.InvariantCulture)); }
            if (char.IsDigit(c) || c == '-' || c == '.') return new OperandValue(ReadNumber());
            string word = ReadWord();
            Expect(word.Length > 0, "an operand");
            if (word.Equals("True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
            if (word.Equals("False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
            if (word.Equals("Null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
            if (Take("("))
            {
                FunctionOperatorType type;
                Expect(Enum.TryParse(word, true, out type), "a known function");
                var args = new List<CriteriaOperator>();
                if (!Take(")")) { do args.Add(ParseOr()); while (Take(",")); Expect(Take(")"), ")"); }
                return new FunctionOperator(type, args.ToArray());
            }
            return new OperandProperty(word);
        }

        private string ReadString()
        {
            var sb = new StringBuilder();
            pos++;
            while (true)
            {
                Expect(pos < text.Length, "'");
                if (text[pos] == '\'') { if (pos + 1 < text.Length && text[pos + 1] == '\'') { sb.Append('\''); pos += 2; continue; } pos++; return sb.ToString(); }
                sb.Append(text[pos++]);
            }
        }

        private object ReadNumber()
        {
            int start = pos;
            if (text[pos] == '-') pos++;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.' || text[pos] == 'e' || text[pos] == 'E')) pos++;
            string n = text.Substring(start, pos - start);
            int i;
            if (int.TryParse(n, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            return double.Parse(n, CultureInfo.InvariantCulture);
        }

        private string ReadWord()
        {
            SkipSpace();
            int start = pos;
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.')) pos++;
            return text.Substring(start, pos - start);
        }

        private bool TakeWord(string word)
        {
            SkipSpace();
            if (string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            int end = pos + word.Length;
            if (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_')) return false;
            pos = end;
            return true;
        }

        private bool Take(string token)
        {
            SkipSpace();
            if (string.Compare(text, pos, token, 0, token.Length, StringComparison.Ordinal) != 0) return false;
            pos += token.Length;
            return true;
        }

        private void SkipSpace() { while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++; }
        /// <summary>
        /// Bad criteria text raises a FormatException in this stub, whereas DevExpress's parser
        /// throws its own CriteriaParserException.
        /// </summary>
        private void Expect(bool ok, string what) { if (!ok) throw new FormatException("Criteria '" + text + "': " + what + " expected at " + pos + "."); }
    }
}
