using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// One maths expression of the list: the braille the user typed, its LaTeX and speech, and what the
/// graph page reports back for it (its expression text, its value or list of values, its error and
/// its display flags).
/// </summary>
public sealed class MathExpressionModel
{
    private readonly string _id;
    private readonly FormatSelector _configuration = new FormatSelector();
    private string _expressionText;
    private string _errorMessage = string.Empty;
    private string _latexExpression = string.Empty;
    private string _speech = string.Empty;
    private string _expression = string.Empty;
    private string _hoverText = string.Empty;
    private List<object> _hoverTextAsArray;

    public MathExpressionModel(string id, string expressionText)
    {
        _id = id;
        _expressionText = expressionText;
    }

    /// <summary>
    /// The id names the expression on the graph page and in its messages.
    /// </summary>
    public string GetName()
    {
        return _id;
    }

    /// <summary>
    /// The key the list title starts with.
    /// </summary>
    public string KeyConversion()
    {
        return _id;
    }

    /// <summary>
    /// The braille the user typed; it is what the editor shows and the export writes.
    /// </summary>
    public string GetExpressionText()
    {
        return _expressionText;
    }

    public void SetExpressionText(string value)
    {
        _expressionText = value;
    }

    /// <summary>
    /// The braille that is back-translated to LaTeX.
    /// </summary>
    public string BrailleText()
    {
        return _expressionText;
    }

    public string LatexExpression
    {
        get { return _latexExpression; }
        set { _latexExpression = value; }
    }

    public string Speech
    {
        get { return _speech; }
        set { _speech = value; }
    }

    /// <summary>
    /// The expression as the graph page writes it; Text reads it back.
    /// </summary>
    public string Expression
    {
        get { return _expression; }
        set { _expression = value; }
    }

    public string Text => _expression;

    /// <summary>
    /// The single value the graph page shows for the expression; Value and MathML read it back.
    /// </summary>
    public string HoverText
    {
        get { return _hoverText; }
        set { _hoverText = value; }
    }

    public string Value => _hoverText;

    public string MathML => _hoverText;

    /// <summary>
    /// The list of values the graph page shows for the expression; Values and MathJaxSVG read it back.
    /// </summary>
    public List<object> HoverTextAsArray
    {
        get { return _hoverTextAsArray; }
        set { _hoverTextAsArray = value; }
    }

    public List<object> Values => _hoverTextAsArray;

    public List<object> MathJaxSVG => _hoverTextAsArray;

    /// <summary>
    /// The display flags the page reports; hidden on the graph clears the full flag.
    /// </summary>
    public FormatSelector GetConfiguration()
    {
        return _configuration;
    }

    /// <summary>
    /// What the graph page plots for this expression.
    /// </summary>
    public ExpressionState Settings => new ExpressionState
    {
        Id = _id,
        Latex = _latexExpression,
        Hidden = !_configuration.GetFull()
    };

    public string GetErrorMessage()
    {
        return _errorMessage;
    }

    /// <summary>
    /// An empty message clears the error.
    /// </summary>
    public void SetError(string message)
    {
        _errorMessage = message ?? string.Empty;
    }

    public ExpressionStatus GetStatus()
    {
        return new ExpressionStatus(this);
    }

    public ExpressionKind GetModel()
    {
        return new ExpressionKind(_latexExpression);
    }

    /// <summary>
    /// An expression is complete once its braille gave LaTeX, in error while the page reports an
    /// error for it, and valid when complete and not in error.
    /// </summary>
    public sealed class ExpressionStatus
    {
        private readonly bool _isComplete;
        private readonly bool _isError;

        public ExpressionStatus(MathExpressionModel model)
        {
            _isComplete = !string.IsNullOrEmpty(model._latexExpression);
            _isError = !string.IsNullOrEmpty(model._errorMessage);
        }

        public bool IsComplete()
        {
            return _isComplete;
        }

        public bool IsError()
        {
            return _isError;
        }

        public bool IsValid()
        {
            return _isComplete && !_isError;
        }
    }

    /// <summary>
    /// What the LaTeX is: a function of x, and whether it uses a trigonometric function.
    /// </summary>
    public sealed class ExpressionKind
    {
        private static readonly Regex Trigonometry = new Regex(@"\\(sin|cos|tan|cot|sec|csc)");
        private readonly string _latex;

        public ExpressionKind(string latex)
        {
            _latex = latex ?? string.Empty;
        }

        public bool IsFunction()
        {
            return _latex.Contains('x');
        }

        public bool IsTrigonometry()
        {
            return Trigonometry.IsMatch(_latex);
        }
    }
}
