using Zaltaria.NLogger;

namespace App.Menus;

/// <summary>
/// Interaction logic for the control center panel.
/// </summary>
public sealed partial class ControlCenterPanel
{
  #region Constructors

  /// <summary>
  /// Only loads its XAML and holds no logic of its own.
  /// </summary>
  public ControlCenterPanel()
  {
    InitializeComponent();
  }

  #endregion Constructors
} // end class
