using System.Collections.ObjectModel;
using App.GraphSettings;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebDriverLib.Services.Interfaces;

namespace Program.Tests.KeyMath;

/// <summary>
/// The graph view model between the expression list and the graph page: the scripts it sends and
/// the page's messages it applies to the list items.
/// </summary>
public class GraphViewModelTests
{
    private sealed class Translator : IMathBrailleTranslator
    {
        public string BackTranslateToLatex(string brailleExpression) => "f'(" + brailleExpression + ")";

        public string Translate(string expression) => "<" + expression + ">";

        public string Translate(List<object> expression) => "[" + string.Join(",", expression) + "]";

        public void SetMathCode(string mathCode)
        {
        }
    }

    private sealed class Provider : IMathProviderService
    {
        public string GetSpeechFromLatex(string latex) => "speech";

        public string GetBrailleFromMathML(string mathML) => throw new NotSupportedException();

        public string GetSpeechForMathML(string mathML) => throw new NotSupportedException();

        public void CloseAndDisposeChromeDriver() => throw new NotSupportedException();

        public string GetMathMLFromLatex(string latex) => throw new NotSupportedException();
    }

    private readonly ObservableCollection<AbstractBaseMenuItemViewModel> _items = [];
    private readonly List<string> _scripts = [];
    private readonly KEYMAPEditViewModel _graph;

    public GraphViewModelTests()
    {
        _graph = new KEYMAPEditViewModel(null, null, null, _items)
        {
            ExecuteScriptCommand = new DelegateCommand(script => _scripts.Add((string)script))
        };
    }

    private MathEquationMenuItemViewModel Add(string id, string braille)
    {
        var item = new MathEquationMenuItemViewModel(new Translator(), new Provider(), null, new MathExpressionModel(id, braille));
        _items.Add(item);
        return item;
    }

    [Fact]
    public void TheListGoesToThePageAsEscapedJson()
    {
        var item = Add("10", "⠁");
        Assert.Equal("10 : ⠁", item.Title.DisplayString);
        Assert.Equal("f'(⠁)", item.KeyMathExpression.LatexExpression);

        _graph.ExecuteExpressionScript();

        string script = Assert.Single(_scripts);
        Assert.StartsWith("updateExpressions('", script);
        Assert.EndsWith("')", script);
        string literal = script["updateExpressions('".Length..^2];
        // The quote in the LaTeX is escaped, so the page gets one string argument.
        Assert.DoesNotContain("'", literal);
        var sent = JArray.Parse(JsonConvert.DeserializeObject<string>("\"" + literal + "\""));
        Assert.Equal("10", (string)sent[0]["id"]);
        Assert.Equal("f'(⠁)", (string)sent[0]["config"]["latex"]);
        Assert.False((bool)sent[0]["config"]["hidden"]);
    }

    [Fact]
    public void ShownAndRemovedExpressionsAreNamedByTheirIds()
    {
        var item = Add("10", "⠁");

        _graph.ShowExpression(item.KeyMathExpression);
        _graph.RemoveExpression(item.KeyMathExpression);

        Assert.Equal(["refreshHtml('10')", "recalculateExpression('10')"], _scripts);
    }

    [Fact]
    public void ThePageExpressionTextGoesToItsItem()
    {
        var first = Add("a", "⠁");
        var second = Add("b", "⠃");

        _graph.ApplyExpressionStrings("[\"a:b:x+1;r\"]");

        Assert.Equal("x+1", first.KeyMathExpression.Text);
        Assert.Equal(string.Empty, second.KeyMathExpression.Text);
    }

    [Fact]
    public void ThePageHidesAndColoursItems()
    {
        var item = Add("10", "⠁");

        _graph.ApplyExpressionData("[{\"id\":\"10\",\"hidden\":true,\"color\":\"#2d70b3\"},{\"id\":\"99\",\"hidden\":false}]");

        Assert.False(item.KeyMathExpression.GetConfiguration().GetFull());
        Assert.True(item.KeyMathExpression.Settings.Hidden);
        // No theme was applied, so the theme is Dark (the enum's first member): the page's light
        // colour is stored inverted.
        Assert.Equal("#D28F4C", item.Color);
    }

    [Fact]
    public void ThePageResultsSetErrorsAndValues()
    {
        var failing = Add("10", "⠁");
        var number = Add("11", "⠃");
        var list = Add("12", "⠉");

        _graph.ApplyExpressionResults(
            "{\"10\":{\"isError\":true,\"errorMessage\":\"bad\"}," +
            "\"11\":{\"evaluation\":{\"type\":\"Integer\",\"value\":3}}," +
            "\"12\":{\"evaluationDisplayed\":true,\"evaluation\":{\"type\":\"Array\",\"value\":[1,2]}}}");

        Assert.Equal("bad", failing.KeyMathExpression.GetErrorMessage());
        Assert.True(failing.KeyMathExpression.GetStatus().IsError());
        Assert.False(failing.KeyMathExpression.GetStatus().IsValid());
        Assert.True(failing.KeyMathExpression.GetConfiguration().GetNested());

        Assert.Equal("hoverText_3", number.KeyMathExpression.Value);
        Assert.True(number.KeyMathExpression.GetConfiguration().GetInline());
        Assert.True(number.KeyMathExpression.GetStatus().IsValid());
        // The item's title is rebuilt with the value translated.
        Assert.Equal("11 : ⠃<hoverText_3>", number.Title.DisplayString);

        Assert.Equal([1L, 2L], list.KeyMathExpression.Values);
        Assert.True(list.KeyMathExpression.GetConfiguration().GetDisplay());
        Assert.Equal("12 : ⠉[1,2]", list.Title.DisplayString);
    }
}
