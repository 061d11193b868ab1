using KeyMath.Properties;
using Newtonsoft.Json;

namespace Program.Tests.KeyMath;

public class ConversionTests
{
    [Fact]
    public void TheMathCodeChoosesItsTableAndANullInputGivesItsEmptyForm()
    {
        var converter = new MathCodeConverter();

        // The codes and the tables' texts are hidden ids, which give back their own digits.
        Assert.Equal(ResourceStrings.GetString(-1188424485), converter.Convert(ResourceStrings.GetString(-1188423927), (string)null));
        Assert.Equal(ResourceStrings.GetString(-1188424548), converter.Convert(ResourceStrings.GetString(-1188423910), (string)null));
        Assert.Equal(ResourceStrings.GetString(-1188424614), converter.Convert("other", (string)null));
        Assert.Equal(string.Empty, converter.Convert(null, "x"));
        Assert.Equal(string.Empty, converter.Convert(null, new List<object> { 1 }));
    }

    [Fact]
    public void TheGraphBoundariesComeFromTheSettingsAndOtherOptionsByName()
    {
        var service = new GraphSettingsService(null);

        Assert.Equal(new GraphBounds(-5, 5, -5, 5), service.GetOption(GraphOption.TopBoundary));
        Assert.Equal(Settings.GetSharedInstance().ShowGridOnGraph, service.GetOption(GraphOption.ShowGridOnGraph));
    }

    [Fact]
    public void ATouchScreenClipDefaultsToScaleOne()
    {
        var clip = JsonConvert.DeserializeObject<ClipRegion>("{\"x\":1,\"y\":2,\"width\":3}");

        Assert.Equal(1, clip.Scale);
        Assert.Null(clip.Height);
        Assert.Contains("\"scale\":1", JsonConvert.SerializeObject(new ExportOptions { Format = "Runtime.evaluate", Clip = clip }));
    }

    /// <summary>
    /// Built directly: the descriptors SettingDescriptorFactory builds read their names from
    /// MessageResources, whose lookup reads KeyMath's assembly attributes, among them WPF's
    /// AssemblyAssociatedContentFile (for the WebView2 loader), which can't load on Linux.
    /// </summary>
    [Fact]
    public void DescriptorsAreEqualByTheirFields()
    {
        var left = new ValueDescriptor("Left", typeof(double), GraphOption.LeftBoundary, "setLeft({0})");

        Assert.True(left == new ValueDescriptor("Left", typeof(double), GraphOption.LeftBoundary, "setLeft({0})"));
        Assert.Equal(left.GetHashCode(), left.Clone().GetHashCode());
        Assert.NotEqual(left, new ValueDescriptor("Left", typeof(double), GraphOption.RightBoundary, "setLeft({0})"));
        Assert.NotEqual(left, new ValueDescriptor("Left", typeof(string), GraphOption.LeftBoundary, "setLeft({0})"));
        Assert.False(left == null);
        Assert.True((ValueDescriptor)null == null);
    }
}
