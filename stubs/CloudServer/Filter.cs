// Stands in for the merchant's cloud API: its reading of pJSonFilters, the condition text the request classes
// build, e.g. ALID_DEVICE = 'O''Neil' and ALREAD_DATETIME > CONVERT(datetime,'2018-06-03T12:39:36').
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace CloudApi
{
    /// <summary>
    /// Conditions COLUMN op value, op one of = &lt; &gt;, value a 'quoted' text ('' for a quote) or
    /// CONVERT(datetime,'...'), joined by and (any case). Empty text keeps every record.
    /// </summary>
    sealed class Filter
    {
        /// <summary>
        /// The columns the app's requests use, and the record field each one reads.
        /// </summary>
        static readonly Dictionary<string, string> Columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["DVID_DEVICE"] = "id_device",
            ["ALID_DEVICE"] = "id_device",
            ["COID_DEVICE"] = "id_device",
            ["TRID_DEVICE"] = "id_device",
            ["ALID_ALARM"] = "id_alarm",
            ["ALREAD_DATETIME"] = "read_datetime",
            ["TRDATETIME_OP"] = "datetime",
            ["DACODEXT"] = "DACODEXT"
        };

        readonly List<(string Field, char Op, string Text, DateTime? Date)> _conditions = new List<(string, char, string, DateTime?)>();

        /// <summary>
        /// Throws BadHttpRequestException for an unknown column or text it cannot read.
        /// </summary>
        public static Filter Parse(string text)
        {
            text ??= "";
            var filter = new Filter();
            var i = 0;
            void Blank()
            {
                while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
            }
            string Word()
            {
                Blank();
                var start = i;
                while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                return text.Substring(start, i - start);
            }
            void Expect(char c)
            {
                Blank();
                if (i >= text.Length || text[i] != c) throw Bad($"'{c}' expected at {i}", text);
                i++;
            }
            string Quoted()
            {
                Expect('\'');
                var value = new StringBuilder();
                while (true)
                {
                    if (i >= text.Length) throw Bad("unclosed quote", text);
                    if (text[i] == '\'' && (i + 1 >= text.Length || text[i + 1] != '\''))
                    {
                        i++;
                        return value.ToString();
                    }
                    i += text[i] == '\'' ? 2 : 1;
                    value.Append(text[i - 1]);
                }
            }

            Blank();
            while (i < text.Length)
            {
                var column = Word();
                if (!Columns.TryGetValue(column, out var field)) throw Bad($"unknown column '{column}'", text);
                Blank();
                if (i >= text.Length || "=<>".IndexOf(text[i]) < 0) throw Bad($"=, < or > expected at {i}", text);
                var op = text[i++];
                Blank();
                if (i < text.Length && text[i] == '\'')
                {
                    filter._conditions.Add((field, op, Quoted(), null));
                }
                else
                {
                    if (!Word().Equals("CONVERT", StringComparison.OrdinalIgnoreCase)) throw Bad($"value expected at {i}", text);
                    Expect('(');
                    if (!Word().Equals("datetime", StringComparison.OrdinalIgnoreCase)) throw Bad($"datetime expected at {i}", text);
                    Expect(',');
                    var date = DataApi.Date(JsonValue.Create(Quoted())) ?? throw Bad($"bad date before {i}", text);
                    Expect(')');
                    filter._conditions.Add((field, op, null, date));
                }
                Blank();
                if (i == text.Length) break;
                if (!Word().Equals("and", StringComparison.OrdinalIgnoreCase)) throw Bad($"'and' expected at {i}", text);
                Blank();
                if (i == text.Length) throw Bad("condition expected after 'and'", text);
            }
            return filter;
        }

        /// <summary>
        /// True when the record meets every condition; a record without the field meets none.
        /// </summary>
        public bool Matches(JsonObject record) => _conditions.All(c =>
        {
            int order;
            if (c.Date.HasValue)
            {
                var date = DataApi.Date(record[c.Field]);
                if (date == null) return false;
                order = date.Value.CompareTo(c.Date.Value);
            }
            else
            {
                var value = DataApi.Str(record[c.Field]);
                if (value == null) return false;
                order = string.CompareOrdinal(value, c.Text);
            }
            return c.Op == '=' ? order == 0 : c.Op == '<' ? order < 0 : order > 0;
        });

        static BadHttpRequestException Bad(string message, string text) =>
            new BadHttpRequestException($"pJSonFilters: {message} in \"{text}\"");
    }
}
