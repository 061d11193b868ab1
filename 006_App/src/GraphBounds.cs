/*
 * Describes a rectangular graph viewport by its left, right, bottom and top coordinates and
 * serializes them under lowercase JSON names. Equality compares all four edges exactly.
 */
using Newtonsoft.Json;

public sealed class GraphBounds
{
    private double _left;
    private double _right;
    private double _bottom;
    private double _top;

    /// <summary>
    /// With no parameterless constructor available, Json.NET binds JSON properties to these
    /// parameters by name when deserializing.
    /// </summary>
    public GraphBounds(double left, double right, double bottom, double top)
    {
        _left = left;
        _right = right;
        _bottom = bottom;
        _top = top;
    }

    [JsonProperty(PropertyName = "left")]
    public double Left
    {
        get { return _left; }
        set { _left = value; }
    }

    [JsonProperty(PropertyName = "right")]
    public double Right
    {
        get { return _right; }
        set { _right = value; }
    }

    [JsonProperty(PropertyName = "bottom")]
    public double Bottom
    {
        get { return _bottom; }
        set { _bottom = value; }
    }

    [JsonProperty(PropertyName = "top")]
    public double Top
    {
        get { return _top; }
        set { _top = value; }
    }

    public override bool Equals(object obj)
    {
        GraphBounds other = obj as GraphBounds;
        // Null or a non-GraphBounds object gives false, and a NaN edge makes the result false even
        // against the same values.
        return other != null && other.Left == Left && other.Right == Right && other.Bottom == Bottom && other.Top == Top;
    }
}
