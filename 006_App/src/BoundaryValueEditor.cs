/*
 * Edits one edge of the graph window bounds: the stored value is read from the settings provider
 * and shown as text, and an edited value is sent back to the provider, with a message box when the
 * provider rejects it.
 */
using System.Windows;
using App.GraphSettings;
using FileManagerLib.Services.Interface;

/// <summary>
/// Represents the setting item that lets the user change one of the graph window boundaries.
/// </summary>
public sealed class BoundaryValueEditor : SettingMenuItemViewModel
{
    public BoundaryValueEditor(IMapInteractionManager windowManager, IFileManagerDialogService fileManagerDialogService, GraphOption boundaryEdge)
        : base(windowManager, fileManagerDialogService, boundaryEdge)
    {
    }

    protected override void LoadSetting(GraphOption boundaryEdge)
    {
        // When the stored option is not a GraphBounds, PropertiesSetting keeps its previous text.
        if (SettingsProvider.GetOption(boundaryEdge) is not GraphBounds windowInfoKeyMath)
        {
            return;
        }

        // Any other option falls to default, so the text shown becomes "0".
        var boundaryValue = boundaryEdge switch
        {
            GraphOption.LeftBoundary => windowInfoKeyMath.Left,
            GraphOption.RightBoundary => windowInfoKeyMath.Right,
            GraphOption.TopBoundary => windowInfoKeyMath.Top,
            GraphOption.BottomBoundary => windowInfoKeyMath.Bottom,
            _ => default
        };

        PropertiesSetting = boundaryValue.ToString();
    }

    public override bool TrySetValue(ValueDescriptor valueDescriptor, object editValue)
    {
        // The unboxing cast requires editValue to be a boxed double; any other type throws
        // InvalidCastException.
        var validEntry = SettingsProvider.TrySetBoundary(Setting, (double)editValue);

        if (!validEntry)
        {
            DialogService.ShowGenericMessageBox(MessageResources.GetText48());
        }

        return validEntry;
    }
}
