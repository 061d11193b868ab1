using System.Text.RegularExpressions;

namespace FileManagerLib.Models;

public class FileFilterItem
{
	/// <summary>
	/// Настройка фильтра, в котором задано отображение и
	/// шаблоны поиска файлов в формате: "*.txt;*.md|Text files(*.txt;*.md)"
	/// </summary>
	/// <param name="filter">Настройка фильтра в описанном формате</param>
	public FileFilterItem(string filter)
	{
		OriginalString = filter;

		// Заполняем настойки отображения и шаблонов поиска    
		string[] filterSettings = filter.Split('|');
		// The filter must contain '|', otherwise filterSettings[1] throws
		// IndexOutOfRangeException.
		Display = filterSettings[0];

		// Разделяем строку на шаблоны
		string patterns = filterSettings[1];

		// Если в шаблонах есть "*", то знак является шаблоном, например, "*.jpg;*.png"
		if (patterns.Contains('*'))
		{
			// Разделяем строку шаблонов поиска по точкам с запятой и запятым
			// Получаем из "*.jpg;*.png" -> {"jpg", "png"}
			Extensions = patterns.Split(';', ',')
				.Select(ext => ext
					.Replace(@"/", string.Empty)
					.Replace(@"*", string.Empty)
					.Replace(@".", string.Empty))
				.Select(ext => string.IsNullOrEmpty(ext) ? "*" : ext);

			// Создаём регулярное выражение для поиска файлов по заданному шаблону, например:
			// Если шаблон "*.jpg;*.png", то будет сопоставляться каждый файл, который
			// имеет в конце одно их этих расширений: "^.+(\.(jpg|png))$". The "*" of "*.*" stands for any
			// extension, which the regex writes as ".*".
			SearchPattern = new Regex($@"^.+(\.({string.Join('|', Extensions).Replace("*", ".*")}))$");

			// Returning here keeps the extension regex from being replaced by the single-name one
			// below.
			return;
		}

		// Если шаблон задаёт один файл, то его имя экранируется и сопоставляется с концом строки.
		// "^.+" -- один или несколько любых символов в начале.
		// "$" -- конец строки.
		Extensions = new List<string> { patterns };
		// Example: "readme.txt" gives "^.+readme\.txt$", so at least one character must come
		// before the name.
		SearchPattern = new Regex("^.+" + Regex.Escape(patterns) + "$");
	}

	public string OriginalString { get; }

	public string Display { get; set; }

	public Regex SearchPattern { get; }

	/// <summary>
	/// Both constructor branches overwrite this; in the '*' branch it is a deferred query, rebuilt
	/// on each enumeration.
	/// </summary>
	public IEnumerable<string> Extensions { get; } = Array.Empty<string>();
}
