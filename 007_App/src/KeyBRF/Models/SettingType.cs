namespace KeyBRF.Models
{
	/// <summary>
	/// The settings the menus can toggle.
	/// </summary>
	public enum SettingType
	{
		ConfirmDelete
	}
}
