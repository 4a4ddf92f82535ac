// Part of the SQL Server stand-in: rewrites the T-SQL forms that the ERP's code sends and MariaDB lacks, and only
// those; everything else reaches MariaDB (in sql_mode MSSQL) as it was written.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSql
    {
        private static readonly Regex Exec = new Regex(@"^\s*EXEC(?:UTE)?\s+([\w.\[\]]+)\s*(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex LongName = new Regex(@"\[([^\]]{65,})\]");

        private static readonly Regex UpdateAlias = new Regex(@"^\s*UPDATE\s+(\w+)\s+SET\s", RegexOptions.IgnoreCase);

        private static readonly Regex BitText = new Regex(@"(\w+\.\w+ = )'(True|False)'(?=\s*(,|$))");

        public static string Rewrite(string sql)
        {
            if (string.IsNullOrWhiteSpace(sql))
            {
                return sql;
            }

            sql = Functions(LongName.Replace(sql, m => "[" + ShortName(m.Groups[1].Value) + "]"));
            var exec = Exec.Match(sql);
            if (exec.Success)
            {
                // EXEC proc @p0, @p1  =>  CALL proc(@p0, @p1)
                return $"CALL {Procedure(exec.Groups[1].Value)}({exec.Groups[2].Value})";
            }

            return UpdateFrom(sql);
        }

        /// <summary>
        /// A bare procedure name longer than MariaDB's 64 characters becomes the [name] of its short form.
        /// </summary>
        private static string Procedure(string name)
        {
            return name.Length > 64 && !name.StartsWith("[") ? "[" + ShortName(name) + "]" : name;
        }

        /// <summary>
        /// A [name] longer than MariaDB's 64 characters (SQL Server takes 128): its first 55 characters, ~ and 8 hex
        /// digits of its MD5, the same for every case of its letters.
        /// </summary>
        private static string ShortName(string name)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(name.ToLowerInvariant()));
                return name.Substring(0, 55) + "~" + BitConverter.ToString(hash, 0, 4).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// ISNULL(a, b) becomes IFNULL(a, b) (MariaDB's ISNULL takes one argument), SCOPE_IDENTITY() LAST_INSERT_ID().
        /// </summary>
        private static string Functions(string sql)
        {
            var text = new StringBuilder(sql);
            foreach (var (i, _) in Code(sql, 0))
            {
                if (IsWordAt(sql, i, "SCOPE_IDENTITY"))
                {
                    return Functions(sql.Substring(0, i) + "LAST_INSERT_ID" + sql.Substring(i + "SCOPE_IDENTITY".Length));
                }

                if (IsWordAt(sql, i, "ISNULL"))
                {
                    var open = i + 6;
                    while (open < sql.Length && char.IsWhiteSpace(sql[open]))
                    {
                        open++;
                    }

                    if (open < sql.Length && sql[open] == '(' && Commas(sql, open) == 1)
                    {
                        text[i + 1] = 'F';
                        text[i + 2] = 'N';
                    }
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// UPDATE e SET sets FROM table e joins WHERE ...  =>  UPDATE table e joins SET sets WHERE ...; in the sets a
        /// bool written as text (e.X = 'True', Core.Business's SourceUpdate), which SQL Server converts to a bit and
        /// MariaDB reads as the number 0, becomes 1 or 0 (a text column set to the very text 'True' would get 1).
        /// </summary>
        private static string UpdateFrom(string sql)
        {
            var update = UpdateAlias.Match(sql);
            if (!update.Success)
            {
                return sql;
            }

            var sets = update.Length;
            var from = Find(sql, sets, "FROM");
            if (from < 0)
            {
                return sql;
            }

            var where = Find(sql, from, "WHERE");
            if (where < 0)
            {
                where = sql.Length;
            }

            var values = BitText.Replace(sql.Substring(sets, from - sets).Trim(), m => m.Groups[1].Value + (m.Groups[2].Value == "True" ? "1" : "0"));
            return "UPDATE " + sql.Substring(from + 4, where - from - 4).Trim() + " SET " + values + " " + sql.Substring(where);
        }

        /// <summary>
        /// The first place from start on where word stands outside parentheses, quotes and comments; -1 when none.
        /// </summary>
        private static int Find(string sql, int start, string word)
        {
            foreach (var (i, depth) in Code(sql, start))
            {
                if (depth == 0 && IsWordAt(sql, i, word))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// How many commas separate the arguments of the parenthesis that opens at open.
        /// </summary>
        private static int Commas(string sql, int open)
        {
            var commas = 0;
            foreach (var (i, depth) in Code(sql, open + 1))
            {
                if (depth < 0)
                {
                    break;
                }

                if (depth == 0 && sql[i] == ',')
                {
                    commas++;
                }
            }

            return commas;
        }

        private static bool IsWordAt(string sql, int i, string word)
        {
            return i + word.Length <= sql.Length
                && string.Compare(sql, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                && (i == 0 || !IsNamePart(sql[i - 1]) && sql[i - 1] != '.')
                && (i + word.Length == sql.Length || !IsNamePart(sql[i + word.Length]));
        }

        private static bool IsNamePart(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@';

        /// <summary>
        /// Each place of sql from start on that is code (not inside a string, [name], "name" or comment), with the depth
        /// of parentheses there counted from start; a parenthesis has the depth outside it.
        /// </summary>
        private static IEnumerable<(int, int)> Code(string sql, int start)
        {
            var depth = 0;
            for (var i = start; i < sql.Length; i++)
            {
                var c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    var close = c == '[' ? ']' : c;
                    for (i++; i < sql.Length; i++)
                    {
                        if (sql[i] == close)
                        {
                            if (i + 1 < sql.Length && sql[i + 1] == close)
                            {
                                i++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    continue;
                }

                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    i = sql.IndexOf('\n', i) < 0 ? sql.Length : sql.IndexOf('\n', i);
                    continue;
                }

                if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    i = sql.IndexOf("*/", i + 2, StringComparison.Ordinal) < 0 ? sql.Length : sql.IndexOf("*/", i + 2, StringComparison.Ordinal) + 1;
                    continue;
                }

                if (c == ')')
                {
                    depth--;
                }

                yield return (i, depth);
                if (c == '(')
                {
                    depth++;
                }
            }
        }
    }
}
