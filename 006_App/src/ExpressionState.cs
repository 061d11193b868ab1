/// <summary>
/// Holds one expression's settings as a plain record mapped to JSON. Each public property reads and
/// writes its own backing field with no checks. The JsonProperty attributes fix the camel-case key
/// names that Newtonsoft.Json uses when reading or writing it. Sizes, widths and opacities are kept
/// as strings and flags as nullable booleans, so an unset value stays distinct from an explicit
/// false or a given number.
/// </summary>
public sealed class ExpressionState
{
    /// <summary>
    /// Each field below is reached only through its matching property; nothing else in the class
    /// reads or writes them.
    /// </summary>
    private string _id;
    private string _type;
    private string _latex;
    private string _color;
    private string _lineStyle;
    private string _lineWidth;
    /// <summary>
    /// Opacity is kept as text, with no parsing or range check here, so "0.5" and "abc" are stored
    /// alike and any conversion is left to whoever reads it.
    /// </summary>
    private string _lineOpacity;
    private string _pointStyle;
    private string _pointSize;
    private string _pointOpacity;
    private string _fillOpacity;
    /// <summary>
    /// Null means the flag was never set, which differs from false, so code reading Hidden, or any
    /// other nullable flag here, has three states to handle.
    /// </summary>
    private bool? _hidden;
    private bool? _secret;
    private string _dragMode;
    private string _label;
    private bool? _showLabel;
    private string _labelSize;
    private string _labelOrientation;
    private bool? _interactiveLabel;
    private bool? _readOnly;
    /// <summary>
    /// The three domains share the StringRange type but are set independently; nothing in this
    /// class ties one of them to the value of Type.
    /// </summary>
    private StringRange _parametricDomain;
    private StringRange _polarDomain;
    private StringRange _domain;
    private bool? _playing;

    [Newtonsoft.Json.JsonProperty(PropertyName = "id")]
    public string Id
    {
        get { return _id; }
        set { _id = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "type")]
    public string Type
    {
        get { return _type; }
        set { _type = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "latex")]
    public string Latex
    {
        get { return _latex; }
        // The LaTeX text is stored exactly as given, with no trimming, validation or escaping.
        set { _latex = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "color")]
    public string Color
    {
        get { return _color; }
        set { _color = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "lineStyle")]
    public string LineStyle
    {
        get { return _lineStyle; }
        set { _lineStyle = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "lineWidth")]
    public string LineWidth
    {
        get { return _lineWidth; }
        set { _lineWidth = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "lineOpacity")]
    public string LineOpacity
    {
        get { return _lineOpacity; }
        set { _lineOpacity = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "pointStyle")]
    public string PointStyle
    {
        get { return _pointStyle; }
        set { _pointStyle = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "pointSize")]
    public string PointSize
    {
        get { return _pointSize; }
        set { _pointSize = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "pointOpacity")]
    public string PointOpacity
    {
        get { return _pointOpacity; }
        set { _pointOpacity = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "fillOpacity")]
    public string FillOpacity
    {
        get { return _fillOpacity; }
        set { _fillOpacity = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "hidden")]
    public bool? Hidden
    {
        get { return _hidden; }
        set { _hidden = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "secret")]
    public bool? Secret
    {
        get { return _secret; }
        set { _secret = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "dragMode")]
    public string DragMode
    {
        get { return _dragMode; }
        set { _dragMode = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "label")]
    public string Label
    {
        get { return _label; }
        set { _label = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "showLabel")]
    public bool? ShowLabel
    {
        get { return _showLabel; }
        set { _showLabel = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "labelSize")]
    public string LabelSize
    {
        get { return _labelSize; }
        set { _labelSize = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "labelOrientation")]
    public string LabelOrientation
    {
        get { return _labelOrientation; }
        set { _labelOrientation = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "interactiveLabel")]
    public bool? InteractiveLabel
    {
        get { return _interactiveLabel; }
        set { _interactiveLabel = value; }
    }

    /// <summary>
    /// The JSON key is spelled "readonly" in all lowercase while the property is ReadOnly, so
    /// renaming the property leaves the key unchanged.
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "readonly")]
    public bool? ReadOnly
    {
        get { return _readOnly; }
        set { _readOnly = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "parametricDomain")]
    public StringRange ParametricDomain
    {
        get { return _parametricDomain; }
        set { _parametricDomain = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "polarDomain")]
    public StringRange PolarDomain
    {
        get { return _polarDomain; }
        set { _polarDomain = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "domain")]
    public StringRange Domain
    {
        get { return _domain; }
        set { _domain = value; }
    }

    [Newtonsoft.Json.JsonProperty(PropertyName = "playing")]
    public bool? Playing
    {
        get { return _playing; }
        set { _playing = value; }
    }
}
