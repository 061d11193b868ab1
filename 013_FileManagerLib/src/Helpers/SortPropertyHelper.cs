using FileManagerLib.Models.Enums;
using FileManagerLib.Properties;

namespace FileManagerLib.Helpers;

/// <summary>
/// Статический класс для получения и установки значений в SortPropertyManager.
/// </summary>
public static class SortPropertyHelper
{
	/// <summary>
	/// Статический метод для получения свойства объекта сортировки.
	/// </summary>
	/// <param name="sort">Объект сортировки.</param>
	/// <returns>Тип свойства объекта сортировки.</returns>
	public static Type GetSortPropertyType(object sort) => sort is SortCategory category
		? category.GetType()
		: sort is SortOrder order
			? order.GetType()
			: null;

	/// <summary>
/// Проверяет, является ли указанное значение выбранным в качестве свойства сортировки.
/// </summary>
/// <param name="sort">Значение сортировки.</param>
/// <returns>True, если значение выбрано для сортировки; в противном случае - False.</returns>
	public static bool IsSortPropertySelected(object sort) => sort is SortCategory category
		? Settings.Default.SortCategory == (int)category
		: sort is SortOrder order
			? Settings.Default.SortOrder == (int)order
			: false;

	/// <summary>
/// Устанавливает свойство сортировки (SortCategory или SortOrder) с заданным значением.
/// </summary>
/// <param name="sort">Свойство сортировки, которое следует установить.</param>
	public static void SetSortProperty(object sort)
	{
		// Sort category and sort order are stored as int settings, so each enum is saved by its
		// numeric value.
		switch (sort)
		{
			case SortCategory category:
				Settings.Default.SortCategory = (int)category;
				break;

			case SortOrder order:
				Settings.Default.SortOrder = (int)order;
				break;

			// Any other type returns before Save, so settings are written only when a known sort
			// property was set.
			default:
				return;
		}

		// Save persists the user-scoped value, so the choice is kept on the next launch.
		Settings.Default.Save();
	}
}
