/*
 * Holds the outcome of evaluating an expression as a plain data object that Json.NET maps to and
 * from camelCase JSON property names. Every field starts as null, and the nullable flags keep a
 * missing JSON property distinct from false.
 */
using Newtonsoft.Json;

public sealed class EvaluationStatus
{
    private bool? _isGraphable;
    private bool? _isError;
    private bool? _evaluationDisplayed;
    private string _errorMessage;
    private TypedValue _evaluation;

    /// <summary>
    /// The empty constructor lets Json.NET create an instance and then fill it through the property
    /// setters.
    /// </summary>
    public EvaluationStatus()
    {
    }

    [JsonProperty(PropertyName = "isGraphable")]
    public bool? IsGraphable
    {
        get { return _isGraphable; }
        set { _isGraphable = value; }
    }

    [JsonProperty(PropertyName = "isError")]
    public bool? IsError
    {
        get { return _isError; }
        set { _isError = value; }
    }

    [JsonProperty(PropertyName = "evaluationDisplayed")]
    public bool? EvaluationDisplayed
    {
        get { return _evaluationDisplayed; }
        set { _evaluationDisplayed = value; }
    }

    [JsonProperty(PropertyName = "errorMessage")]
    public string ErrorMessage
    {
        get { return _errorMessage; }
        set { _errorMessage = value; }
    }

    [JsonProperty(PropertyName = "evaluation")]
    public TypedValue Evaluation
    {
        get { return _evaluation; }
        set { _evaluation = value; }
    }
}
