/*
 * Builds a checkable sort menu item that stays open when clicked and carries its sort property.
 */
using CommonLib.Utils;

using System.Windows.Controls;

namespace FileManagerLib.Models;

/// <summary>
/// Меню сортировки.
/// </summary>
public class SortMenuItem : MenuItem
{
	public SortMenuItem(string header, object sortProperty, Action<object, object> command)
	{
		Header = header;
		CommandParameter = header;
		// The lambda captures the constructor's sortProperty, so later SortProperty changes don't
		// reach the command.
		Command = new DelegateCommand(x => command(x, sortProperty));
		IsCheckable = true;
		StaysOpenOnClick = true;
		SortProperty = sortProperty;
	}

	public object SortProperty { get; set; }
}
