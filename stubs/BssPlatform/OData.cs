// Stand-in of the BSS platform's REST API for local runs and tests, written from the client library's calls.
// This file: the OData `$filter` and `orderBy` that the client sends (BssClient, Expressions/FilterString):
// eq ne gt ge lt le, and or not, parentheses, bare boolean fields, field paths with '/', field names without case,
// literals 'text' ('' doubles a quote), numbers, true/false, null, unquoted Guids and ISO dates.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace BssPlatform;

public static class OData
{
    private static readonly HashSet<string> Comparisons = ["eq", "ne", "gt", "ge", "lt", "le"];
    private static readonly HashSet<string> Keywords = ["eq", "ne", "gt", "ge", "lt", "le", "and", "or", "not"];

    private sealed record Token(char Kind, string Text, object? Value = null); // Kind: ( ) k(eyword) f(ield) l(iteral)

    /// <summary>The filter as a test on one item; throws FormatException when it can not be read.</summary>
    public static Func<JsonNode?, bool> Filter(string text)
    {
        var tokens = Tokenize(text);
        var position = 0;
        var result = Or();
        if (position < tokens.Count)
            throw new FormatException($"Unexpected '{tokens[position].Text}' in the filter.");
        return result;

        Token? Peek() => position < tokens.Count ? tokens[position] : null;
        bool IsKeyword(string word) => Peek() is { Kind: 'k' } t && t.Text == word;

        Func<JsonNode?, bool> Or()
        {
            var left = And();
            while (IsKeyword("or")) { position++; var l = left; var r = And(); left = x => l(x) || r(x); }
            return left;
        }

        Func<JsonNode?, bool> And()
        {
            var left = Unary();
            while (IsKeyword("and")) { position++; var l = left; var r = Unary(); left = x => l(x) && r(x); }
            return left;
        }

        Func<JsonNode?, bool> Unary()
        {
            if (IsKeyword("not")) { position++; var inner = Unary(); return x => !inner(x); }
            if (Peek() is { Kind: '(' })
            {
                position++;
                var inner = Or();
                if (Peek() is not { Kind: ')' }) throw new FormatException("A ')' is missing in the filter.");
                position++;
                return inner;
            }
            var left = Operand();
            if (Peek() is not { Kind: 'k' } op || !Comparisons.Contains(op.Text))
                return x => left(x) is true; // a bare boolean field
            position++;
            var right = Operand();
            return x => Compare(op.Text, left(x), right(x));
        }

        Func<JsonNode?, object?> Operand()
        {
            var token = Peek() ?? throw new FormatException("The filter ends too early.");
            position++;
            return token.Kind switch
            {
                'f' => x => Value(Lookup(x, token.Text)),
                'l' => _ => token.Value,
                _ => throw new FormatException($"Unexpected '{token.Text}' in the filter."),
            };
        }
    }

    /// <summary>`field [asc|desc]`, several separated by commas.</summary>
    public static IEnumerable<JsonNode?> OrderBy(IEnumerable<JsonNode?> items, string text)
    {
        var keys = text.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(part =>
        {
            var words = part.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 2 || (words.Length == 2 && words[1].ToLowerInvariant() is not ("asc" or "desc")))
                throw new FormatException($"orderBy '{part}' can not be read.");
            return (Field: words[0], Descending: words.Length == 2 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase));
        }).ToList();
        return items.Order(Comparer<JsonNode?>.Create((a, b) =>
        {
            foreach (var (field, descending) in keys)
            {
                var c = Order(Value(Lookup(a, field)), Value(Lookup(b, field)));
                if (c != 0) return descending ? -c : c;
            }
            return 0;
        }));
    }

    /// <summary>The value at a path like `account/id`, names matched without case.</summary>
    public static JsonNode? Lookup(JsonNode? node, string path)
    {
        foreach (var name in path.Split('/'))
            node = node is JsonObject o ? o.FirstOrDefault(p => p.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value : null;
        return node;
    }

    private static object? Value(JsonNode? node) => node switch
    {
        null => null,
        JsonValue v => v.GetValueKind() switch
        {
            JsonValueKind.String => (object)v.GetValue<string>(),
            JsonValueKind.Number => decimal.Parse(v.ToJsonString(), NumberStyles.Float, CultureInfo.InvariantCulture),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null,
        },
        _ => (object)node, // an object or an array: not null, equal to nothing (JsonNode's implicit conversions must not type this switch)
    };

    private static bool Compare(string op, object? a, object? b)
    {
        if (a is null || b is null)
            return op switch { "eq" => a is null && b is null, "ne" => !(a is null && b is null), _ => false };
        var c = CompareValues(a, b);
        return op switch
        {
            "eq" => c == 0,
            "ne" => c != 0,
            "gt" => c > 0,
            "ge" => c >= 0,
            "lt" => c < 0,
            _ => c <= 0,
        };
    }

    // Nulls first; values that can not be compared sort by their text
    private static int Order(object? a, object? b) =>
        a is null ? (b is null ? 0 : -1) : b is null ? 1 : CompareValues(a, b) ?? string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);

    private static int? CompareValues(object a, object b)
    {
        if (a is string sa && b is not string) a = Coerce(sa, b);
        if (b is string sb && a is not string) b = Coerce(sb, a);
        return (a, b) switch
        {
            (string x, string y) => string.Compare(x, y, StringComparison.OrdinalIgnoreCase),
            (decimal x, decimal y) => x.CompareTo(y),
            (bool x, bool y) => x.CompareTo(y),
            (Guid x, Guid y) => x.CompareTo(y),
            (DateTimeOffset x, DateTimeOffset y) => x.CompareTo(y),
            _ => null,
        };
    }

    private static object Coerce(string text, object like) => like switch
    {
        Guid when Guid.TryParse(text, out var g) => g,
        DateTimeOffset when DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var d) => d,
        decimal when decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) => n,
        bool when bool.TryParse(text, out var f) => f,
        _ => text,
    };

    private static List<Token> Tokenize(string text)
    {
        var tokens = new List<Token>();
        for (var i = 0; i < text.Length;)
        {
            var ch = text[i];
            if (char.IsWhiteSpace(ch)) { i++; continue; }
            if (ch is '(' or ')') { tokens.Add(new Token(ch, ch.ToString())); i++; continue; }
            if (ch == '\'')
            {
                var value = new System.Text.StringBuilder();
                for (i++; ; i++)
                {
                    if (i >= text.Length) throw new FormatException("A quote is missing in the filter.");
                    if (text[i] != '\'') { value.Append(text[i]); continue; }
                    if (i + 1 < text.Length && text[i + 1] == '\'') { value.Append('\''); i++; continue; }
                    i++;
                    break;
                }
                tokens.Add(new Token('l', value.ToString(), value.ToString()));
                continue;
            }
            var start = i;
            while (i < text.Length && !char.IsWhiteSpace(text[i]) && text[i] is not ('(' or ')' or '\'')) i++;
            var word = text[start..i];
            var lower = word.ToLowerInvariant();
            tokens.Add(
                Keywords.Contains(lower) ? new Token('k', lower)
                : lower is "true" or "false" ? new Token('l', word, lower == "true")
                : lower == "null" ? new Token('l', word)
                : Guid.TryParseExact(word, "D", out var guid) ? new Token('l', word, guid)
                : decimal.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? new Token('l', word, number)
                : char.IsDigit(word[0]) && DateTimeOffset.TryParse(word, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date) ? new Token('l', word, date)
                : char.IsLetter(word[0]) || word[0] == '_' ? new Token('f', word)
                : throw new FormatException($"'{word}' can not be read in the filter."));
        }
        return tokens;
    }
}
