// Part of the Oracle stand-in (see Transaction.cs): what MariaDB's Oracle mode lacks is mended
// in the command path, before a statement is sent. The given SQL itself stays as it is written.
// String literals are set aside first, so that nothing inside them is touched.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SuperMap.RealEstate.ServiceModel
{
    public static class OracleSql
    {
        /// <summary>The database that holds the stand-in's functions (stubs/db/00_oracle_functions.sql).</summary>
        public const string FunctionDatabase = "ORACLE_STANDIN";

        private static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'|""[^""]*""");
        private static readonly Regex Mark = new Regex("\u0001(\\d+)\u0002");
        private static readonly Regex DbLink = new Regex(@"(?<=[\w$#])@[A-Za-z_]\w*");
        private static readonly Regex LineComment = new Regex(@"--[^\r\n]*");
        private static readonly Regex SetRow = new Regex(@"(?<![\w.$#])SET\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex RowQuery = new Regex(@"\G\s*=\s*\(\s*(?=SELECT\b)", RegexOptions.IgnoreCase);
        private static readonly Regex FromWord = new Regex(@"^\sFROM\s", RegexOptions.IgnoreCase);
        private static readonly Regex WmConcat = new Regex(@"(?<![\w.$#])WM_CONCAT\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex Function = new Regex(@"(?<![\w.$#])(TO_DATE|TO_NUMBER|TRUNC|TO_CHAR|REGEXP_REPLACE)\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex Name = new Regex(@"(?<![\w.$#])[A-Za-z_][\w$#]*(?:\s*\.\s*[A-Za-z_][\w$#]*)*");
        private static readonly Regex Number = new Regex(@"\G\d+(?:\.\d+)?|\G\.\d+");
        private static readonly Regex Operator = new Regex(@"\G\s*([+-])(?![-=>])\s*");
        private static readonly Regex Factor = new Regex(@"\G\s*[*/]\s*");
        private static readonly Regex OpenParen = new Regex(@"\G\s*\(");
        private static readonly Regex IndexOwner = new Regex(@"^(\s*CREATE\s+(?:UNIQUE\s+)?INDEX\s+)\w+\.", RegexOptions.IgnoreCase);
        private static readonly Regex UsingIndex = new Regex(@"\s+USING\s+INDEX\s*$", RegexOptions.IgnoreCase);
        // MariaDB's CREATE SEQUENCE takes Oracle's options but ORDER / NOORDER.
        private static readonly Regex SequenceOrder = new Regex(@"^(\s*CREATE\s+SEQUENCE\s.*?)\s+(?:NO)?ORDER\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        // Oracle reads a number followed straight by a keyword ("= 1000AND ...") as two tokens; MariaDB does not.
        private static readonly Regex NumberKeyword = new Regex(@"(?<![\w.$#])(\d+)(AND|OR|ORDER|GROUP)\b", RegexOptions.IgnoreCase);
        private static readonly HashSet<string> DateFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            FunctionDatabase + ".TO_DATE", FunctionDatabase + ".TRUNC", FunctionDatabase + ".TRUNC_DATE",
            "ADD_MONTHS", "LAST_DAY", "DATE_ADD", "DATE_SUB"
        };

        public static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            var literals = new List<string>();
            string text = Literal.Replace(sql, m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0002"; });
            text = LineComment.Replace(text, "");
            text = NumberKeyword.Replace(text, "$1 $2");
            text = DbLink.Replace(text, "");
            text = WmConcat.Replace(text, "GROUP_CONCAT(");
            text = RowSet(text);
            text = Functions(text, literals);
            text = DateArithmetic(text);
            text = IndexOwner.Replace(text, "$1");
            text = UsingIndex.Replace(text, "");
            text = SequenceOrder.Replace(text, "$1");
            return Mark.Replace(text, m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>Qualifies the stand-in's functions with their database; TRUNC of a date with a format is TRUNC_DATE,
        /// TRUNC of a number with digits is TRUNCATE, TO_CHAR(d, 'D') is the day of the week, TO_CHAR(x) is CONCAT(x) (MariaDB's takes no number), REGEXP_REPLACE without
        /// a replacement removes what matches.</summary>
        private static string Functions(string text, List<string> literals)
        {
            var result = new StringBuilder();
            int at = 0;
            for (Match m = Function.Match(text); m.Success; m = Function.Match(text, at))
            {
                result.Append(text, at, m.Index - at);
                at = m.Index + m.Length;
                string name = m.Groups[1].Value.ToUpperInvariant();
                List<string> args = Arguments(text, at - 1);
                string second = args.Count == 2 ? LiteralOf(args[1], literals) : null;
                if (name == "TO_CHAR" && second != null && second.Trim().ToUpperInvariant() == "'D'")
                {
                    result.Append("DAYOFWEEK(" + Functions(args[0], literals) + ")");
                    at = End(text, at - 1);
                }
                else if (name == "TO_CHAR")
                    result.Append(args.Count == 1 ? "CONCAT(" : m.Value);
                else if (name == "REGEXP_REPLACE")
                {
                    result.Append(args.Count == 2 ? "REGEXP_REPLACE(" + Functions(args[0], literals) + "," + args[1] + ", '')" : m.Value);
                    if (args.Count == 2) at = End(text, at - 1);
                }
                else if (name == "TRUNC" && args.Count == 2 && second == null)
                    result.Append("TRUNCATE(");
                else
                    result.Append(FunctionDatabase + "." + (name == "TRUNC" && args.Count == 2 ? "TRUNC_DATE" : name) + "(");
            }
            return result.Append(text, at, text.Length - at).ToString();
        }

        private static string LiteralOf(string arg, List<string> literals)
        {
            Match m = Mark.Match(arg.Trim());
            return m.Success && m.Length == arg.Trim().Length ? literals[int.Parse(m.Groups[1].Value)] : null;
        }

        /// <summary>The index just past the parenthesis that closes the one at open.</summary>
        /// <summary>Oracle's UPDATE ... SET (a, b) = (SELECT x, y FROM ...), which MariaDB lacks, as one
        /// subquery a column: SET a = (SELECT x FROM ...), b = (SELECT y FROM ...).</summary>
        private static string RowSet(string text)
        {
            // Each column gets its own copy of the subquery, so it runs once per column where
            // Oracle reads one row for all of them. If no FROM is found at the subquery's top
            // level, or the counts of columns and values differ, the statement is left as written.
            for (Match m = SetRow.Match(text); m.Success; m = SetRow.Match(text, m.Index + 1))
            {
                int open = m.Index + m.Length - 1, close = End(text, open);
                Match eq = RowQuery.Match(text, close);
                if (!eq.Success) continue;
                int query = text.IndexOf('(', close), queryEnd = End(text, query);
                List<string> columns = Arguments(text, open);
                string body = text.Substring(query + 1, queryEnd - query - 2);
                int from = -1, depth = 0;
                for (int i = 0; i < body.Length && from < 0; i++)
                {
                    if (body[i] == '(') depth++;
                    else if (body[i] == ')') depth--;
                    else if (depth == 0 && FromWord.IsMatch(body.Substring(i, Math.Min(6, body.Length - i)))) from = i;
                }
                if (from < 0) continue;
                var values = SplitTop(Regex.Replace(body.Substring(0, from), @"^\s*SELECT\s+", "", RegexOptions.IgnoreCase));
                if (values.Count != columns.Count) continue;
                var sets = new List<string>();
                for (int i = 0; i < columns.Count; i++)
                    sets.Add(columns[i].Trim() + " = (SELECT " + values[i].Trim() + " " + body.Substring(from).Trim() + ")");
                text = text.Substring(0, m.Index) + "SET " + string.Join(", ", sets) + text.Substring(queryEnd);
            }
            return text;
        }

        private static List<string> SplitTop(string list)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] == '(') depth++;
                else if (list[i] == ')') depth--;
                else if (list[i] == ',' && depth == 0) { parts.Add(list.Substring(start, i - start)); start = i + 1; }
            }
            parts.Add(list.Substring(start));
            return parts;
        }

        private static int End(string text, int open)
        {
            int depth = 0;
            for (int i = open; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')' && --depth == 0) return i + 1;
            }
            return text.Length;
        }

        private static List<string> Arguments(string text, int open)
        {
            var args = new List<string>();
            int depth = 0, start = open + 1, end = End(text, open);
            for (int i = open + 1; i < end - 1; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if (text[i] == ',' && depth == 0) { args.Add(text.Substring(start, i - start)); start = i + 1; }
            }
            args.Add(text.Substring(start, Math.Max(0, end - 1 - start)));
            return args;
        }

        /// <summary>Oracle adds days to a date (date + n, date - n, n fractional as in 1/24) and takes one date from
        /// another in days; MariaDB would do sums on the digits. A date here is SYSDATE, a date function or a column
        /// whose name ends in DATE.</summary>
        private static string DateArithmetic(string text)
        {
            int from = 0;
            while (true)
            {
                int start, end, next;
                if (!NextDate(text, from, out start, out end, out next)) return text;
                Match op = Operator.Match(text, end);
                int right = end + (op.Success ? op.Length : 0), rightEnd;
                bool rightIsDate;
                if (!op.Success || !Term(text, right, out rightEnd, out rightIsDate)) { from = next; continue; }
                string left = text.Substring(start, end - start), term = text.Substring(right, rightEnd - right).Trim();
                string replaced;
                if (rightIsDate)
                {
                    if (op.Groups[1].Value == "+") { from = next; continue; }
                    replaced = "(TIMESTAMPDIFF(SECOND, " + term + ", " + left + ") / 86400)";
                }
                else
                {
                    string seconds = Regex.IsMatch(term, @"^\d+$") ? term + " DAY" : "ROUND(" + Seconds(term) + ") SECOND";
                    replaced = (op.Groups[1].Value == "+" ? "DATE_ADD(" : "DATE_SUB(") + left + ", INTERVAL " + seconds + ")";
                }
                text = text.Substring(0, start) + replaced + text.Substring(rightEnd);
                from = start;
            }
        }

        /// <summary>The days of a term as seconds: the first factor times 86400, so that 1/24 stays exact.</summary>
        private static string Seconds(string term)
        {
            int end = Primary(term, 0, out bool _);
            if (end <= 0) return "(" + term + ") * 86400";
            return "(" + term.Substring(0, end) + ") * 86400" + term.Substring(end);
        }

        private static bool NextDate(string text, int from, out int start, out int end, out int next)
        {
            for (Match m = Name.Match(text, from); m.Success; m = m.NextMatch())
            {
                start = m.Index;
                next = m.Index + m.Length;
                bool isDate;
                end = Primary(text, start, out isDate);
                if (end > start && isDate) return true;
            }
            start = end = next = -1;
            return false;
        }

        /// <summary>A term: a primary, then any * or / and another primary.</summary>
        private static bool Term(string text, int at, out int end, out bool isDate)
        {
            end = Primary(text, at, out isDate);
            if (end < 0) return false;
            Match more;
            while ((more = Factor.Match(text, end)).Success)
            {
                int next = Primary(text, end + more.Length, out bool _);
                if (next < 0) break;
                end = next;
                isDate = false;
            }
            return true;
        }

        /// <summary>The end of the primary at 'at' (a signed number, a name, a call, a parenthesis), or -1.</summary>
        private static int Primary(string text, int at, out bool isDate)
        {
            isDate = false;
            int i = at;
            if (i < text.Length && (text[i] == '-' || text[i] == '+')) i++;
            while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
            if (i >= text.Length) return -1;
            Match number = Number.Match(text, i);
            if (number.Success) return number.Index + number.Length;
            if (text[i] == '(') return End(text, i);
            Match mark = Mark.Match(text, i);
            if (mark.Success && mark.Index == i) return i + mark.Length;
            Match name = Name.Match(text, i);
            if (!name.Success || name.Index != i) return -1;
            int end = i + name.Length;
            string id = Regex.Replace(name.Value, @"\s+", "");
            Match open = OpenParen.Match(text, end);
            if (open.Success)
            {
                isDate = at == i && DateFunctions.Contains(id);
                return End(text, end + open.Length - 1);
            }
            string last = id.Substring(id.LastIndexOf('.') + 1).ToUpperInvariant();
            // Unlike Oracle, which goes by a column's type, a name counts as a date here only by
            // its spelling: SYSDATE, or a last part that ends in DATE and is not DATE or UPDATE.
            // Any column named that way is handled as a date whatever its type, and a date column
            // named otherwise gets MariaDB's arithmetic. A name with a sign in front (at != i) is
            // never a date.
            isDate = at == i && (last == "SYSDATE" || (last.EndsWith("DATE") && last != "DATE" && last != "UPDATE"));
            return end;
        }
    }

    /// <summary>Binds the parameters that callers pass: a dictionary, DbParameters, or null.</summary>
    public static class DbParameters
    {
        public static void Add(MySqlCommand command, object parameters)
        {
            if (parameters == null) return;
            var dictionary = parameters as IDictionary;
            if (dictionary != null)
            {
                foreach (DictionaryEntry entry in dictionary)
                    command.Parameters.AddWithValue("@" + entry.Key.ToString().TrimStart('@', ':'), entry.Value ?? DBNull.Value);
                return;
            }
            var list = parameters as IEnumerable;
            if (list != null && !(parameters is string))
            {
                foreach (var item in list)
                {
                    var parameter = item as System.Data.IDataParameter;
                    if (parameter != null)
                        command.Parameters.AddWithValue("@" + parameter.ParameterName.TrimStart('@', ':'), parameter.Value ?? DBNull.Value);
                }
            }
        }
    }

    /// <summary>What a transaction records of the work it is used for (the workflow sets it).</summary>
    public class LoggingInfo
    {
        public short LogTransaction_Model { get; set; }
        public string LogTransaction_Name { get; set; }
        public string LogTransaction_KeyValue { get; set; }
        public long ProInst_ID { get; set; }
        public long? ActInst_ID { get; set; }
        public string ActInst_Name { get; set; }
        public int Component_ID { get; set; }
        public string Component_Name { get; set; }
    }
}
