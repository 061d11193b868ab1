using CommonLib.ViewModels;
using Texts = CommonLib.Resources.strings;

namespace Program.Tests.CommonLib;

public class HiddenResourceTests
{
    [Fact]
    public void StringsAnswerWithTheirIdsAndCheckableItemsSpeakThem()
    {
        Assert.Equal("-1686906464", Texts.Checked);

        var item = new CheckableMenuItemViewModel { Title = "Sound", IsItemChecked = true, IsItemEnabled = false };
        Assert.Equal($"Sound. {Texts.Checked}. {Texts.Disabled}", item.GetTtsString());
        Assert.Equal($"Sound. {Texts.NotChecked}. {Texts.Disabled}", item.GetCheckableName(toggleValue: true));
    }
}
