/*
 * Checks the Hive.Json parser and writer: lenient input with comments, unquoted keys and trailing
 * commas, typed reads, kept key order, culture-independent numbers, indented and minified output,
 * stream round trips, failures on malformed text, and typed get and set on objects and arrays.
 * Nodes are built with JsonNode.ParseJsonString or directly, then compared through ToJsonString.
 */
using System.Globalization;
using Hive.Json;
using Xunit;

public class JsonTests
{
    /// <summary>
    /// Holds line and block comments, unquoted keys, trailing commas in both array and object, an
    /// escaped quote inside a key, a \n escape and a null value.
    /// </summary>
    const string Lenient = @"{
        // settings of the game
        name: ""Temple"",
        /* block comment */ levels: [1, 2, 3,],
        ratio: 0.5,
        music: true,
        ""quoted\""key\"""": ""line\nbreak"",
        nothing: null,
    }";

    [Fact]
    public void ParsesLenientTextIntoTypedValues()
    {
        var json = JsonNode.ParseJsonString(Lenient);

        Assert.Equal(JsonNodeType.Object, json.NodeType);
        Assert.Equal("Temple", json["name"].ToString());
        Assert.Equal(3, json["levels"].Count);
        Assert.Equal(3, json["levels"][2].ToInt32());
        Assert.Equal(0.5f, json["ratio"].ToSingle());
        Assert.True(json["music"].ToBoolean());
        Assert.Equal("line\nbreak", json["quoted\"key\""].ToString());
        // A JSON null reads back as a null node, not as a node holding null.
        Assert.Null(json["nothing"]);
        // Keys come back in the order they were written.
        Assert.Equal(new[] { "name", "levels", "ratio", "music", "quoted\"key\"", "nothing" },
            System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(((JsonObject)json).GetCollection(), e => e.Key)));

        // A culture whose decimal separator is a comma reads and writes JSON's point all the same.
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes a comma as its decimal separator.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var ratios = JsonNode.ParseJsonString("[0.5]");
            Assert.Equal(0.5f, ratios[0].ToSingle());
            Assert.Equal("[0.5]", ratios.ToJsonString());
        }
        finally
        {
            // Restored in finally so that a failed assertion does not leave later tests in the
            // German culture.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void FormatsIndentedAndMinifiedTextThatReadsBackEqual()
    {
        var json = JsonNode.ParseJsonString(Lenient);

        // false gives the indented form with four-space steps; no argument gives the minified one.
        var indented = json.ToJsonString(false);
        var minified = json.ToJsonString();

        Assert.Contains("\n    \"levels\": [", indented);
        Assert.DoesNotContain(" ", minified.Replace("line\\nbreak", ""));
        Assert.DoesNotContain("\n", minified);
        // Each form parses back to the same tree, so reformatting one yields the other exactly.
        Assert.Equal(minified, JsonNode.ParseJsonString(indented).ToJsonString());
        Assert.Equal(indented, JsonNode.ParseJsonString(minified).ToJsonString(false));
    }

    [Fact]
    public void RoundTripsThroughAStream()
    {
        var json = JsonNode.ParseJsonString(Lenient);
        var formatter = new JsonStringFormatter();
        var stream = new System.IO.MemoryStream();

        formatter.Serialize(stream, json);
        // Rewound so that Deserialize reads from the start.
        stream.Position = 0;

        Assert.Equal(json.ToJsonString(), formatter.Deserialize(stream).ToJsonString());
    }

    [Theory]
    [InlineData("{ \"a\" 1 }")]
    [InlineData("[1 2]")]
    [InlineData("{ : 1 }")]
    [InlineData("}")]
    public void MalformedTextThrowsAndTryParseGivesFalse(string text)
    {
        // The cases lack a colon, a comma and a key, and the last closes a brace that was never
        // opened.
        Assert.ThrowsAny<System.Exception>(() => JsonNode.ParseJsonString(text));

        JsonNode json;
        // TryParse reports failure without throwing and sets the out node to null.
        Assert.False(JsonNode.TryParseJsonString(text, out json));
        Assert.Null(json);
    }

    [Fact]
    public void AnInlineCommentEndingInABackslashEndsAtItsLine()
    {
        // The C# literal holds "C:\" followed by a real newline; the backslash does not carry the
        // comment onto the next line, so "a" is still read.
        var json = JsonNode.ParseJsonString("{ // a path: C:\\\n  \"a\": 1 }");

        Assert.Equal(1, json["a"].ToInt32());
    }

    [Fact]
    public void TheStringNullSurvivesARoundTrip()
    {
        var json = new JsonObject();
        json.Add("word", new JsonValue("null"));

        // Written with quotes, the word reads back as a string rather than a null node.
        var back = JsonNode.ParseJsonString(json.ToJsonString());

        Assert.Equal("null", back["word"].ToString());
    }

    [Fact]
    public void AnObjectGivesAndTakesTypedValuesByKey()
    {
        var json = JsonNode.ParseJsonString("{\"version\":3,\"name\":\"Temple\",\"levels\":[1]}");
        string name;
        int levels;

        Assert.Equal(3, json.GetInt32("version"));
        Assert.Equal(3, json.OptInt32("version"));
        // Opt returns the given default for a missing key.
        Assert.Equal(7, json.OptInt32("missing", 7));
        Assert.True(json.TryGetString("name", out name));
        Assert.Equal("Temple", name);
        // A key holding an array is not an Int32, so TryGet gives false.
        Assert.False(json.TryGetInt32("levels", out levels));
        json.SetDouble("version", 3.5);
        json.Add("music", true);
        Assert.True(json.Remove("name"));
        Assert.Equal(3.5, json.GetDouble("version"));
        Assert.True(json.GetBoolean("music"));
        // A removed key gives null from OptString.
        Assert.Null(json.OptString("name"));
    }

    [Fact]
    public void AnArrayGivesAndTakesTypedValuesByIndex()
    {
        var array = new JsonArray();
        // Builds [5], then [5, "two", 3]; Set gives [5, "two", true] and Remove(1) leaves [5,
        // true].
        array.Add(5);
        array.AddRange(JsonNode.ParseJsonString("[\"two\", 3]"));
        array.Set(2, true);
        array.Remove(1);

        Assert.Equal(5, array.GetInt32(0));
        Assert.True(array.GetBoolean(1));
        // Index 2 lies past the two items, so the default 9 comes back.
        Assert.Equal(9, array.OptInt32(2, 9));
        array.Clear();
        Assert.Equal(0, array.Count);
    }
}
