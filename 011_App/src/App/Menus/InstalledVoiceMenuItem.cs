/*
 * Wraps an InstalledVoice as a menu entry titled with its readable string; triggering does
 * nothing, so handlers read the InstalledVoice property instead.
 */
namespace App.Menus;

using CommonLib.ViewModels;
using UpdateLib.Models.Acapela;

public sealed class InstalledVoiceMenuItem : AbstractBaseMenuItemViewModel
{
	private readonly InstalledVoice _installedVoice;

	public InstalledVoiceMenuItem(InstalledVoice installedVoice)
	{
		_installedVoice = installedVoice;
		Title = installedVoice.ToReadableString();
	}

	public InstalledVoice InstalledVoice => _installedVoice;

	public override void TriggerItem()
	{ }
}
