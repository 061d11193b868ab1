using System.Xml.Serialization;

namespace BrailleTranslationLib.Models.Xml;

/// <summary>
/// Binds a file element's type attribute and text content. A getter returns null when its part is
/// absent, despite the non-nullable type.
/// </summary>
[XmlRoot(ElementName = "file")]
public class File {
	private string? type;
	private string? text;

	[XmlAttribute(AttributeName = "type")]
	public string Type {
		get => type!;
		set => type = value;
	}

	[XmlText]
	public string Text {
		get => text!;
		set => text = value;
	}
}

[XmlRoot(ElementName = "files")]
public class Files {
	private List< File>? fileList;

	/// <summary>
	/// Each file element is a direct child of files, with no wrapping list element.
	/// </summary>
	[XmlElement(ElementName = "file")]
	public List< File>? File {
		get => fileList;
		set => fileList = value;
	}
}

/// <summary>
/// XmlRoot applies only when a translator is the document root. Inside translators, the element
/// name on Translators.Translator governs.
/// </summary>
[XmlRoot(ElementName = "translator")]
public class Translator {
	/// <summary>
	/// tableId is read from a child element and the other scalars from attributes. Locale, Grade
	/// and TechnicalPassagePrefix match only with their capital letters.
	/// </summary>
	private string? tableId;
	private string? name;
	private string? type;
	private string? locale;
	private bool    computer;
	private bool    isLearningTable;
	private bool    stripCapitals;
	private string? foreignLngMethod2Forward;
	private int     grade;
	private string? technicalPassagePrefix;
	private string? text;
	private Files?  files;


	/// <summary>
	/// Gets or sets the table id.
	/// </summary>
	/// <value>The table id.</value>
	[XmlElement(ElementName = "tableId")]
	public string TableId {
		get => tableId!;
		set => tableId = value;
	}

	/// <summary>
	/// Gets or sets a description of the translator.
	/// </summary>
	/// <value>The name.</value>
	[XmlAttribute(AttributeName = "name")]
	public string Name {
		get => name!;
		set => name = value;
	}

	/// <summary>
	/// Gets or sets the translator type.
	/// </summary>
	/// <value>The type.</value>
	[XmlAttribute(AttributeName = "type")]
	public string Type {
		get => type!;
		set => type = value;
	}

	/// <summary>
	/// Gets or sets the locale used.
	/// </summary>
	/// <value>The locale.</value>
	[XmlAttribute(AttributeName = "Locale")]
	public string Locale {
		get => locale!;
		set => locale = value;
	}

	/// <summary>
	/// Boolean attributes parse as xs:boolean: only true, false, 1 and 0. An absent boolean stays
	/// false, and an absent Grade stays 0.
	/// </summary>
	[XmlAttribute(AttributeName = "computer")]
	public bool Computer {
		get => computer;
		set => computer = value;
	}

	/// <summary>
	/// Gets or sets a value indicating whether this instance is learning table.
	/// </summary>
	/// <value><c>true</c> if this instance is learning table; otherwise, <c>false</c>.</value>
	[XmlAttribute(AttributeName = "learnTbl")]
	public bool IsLearningTable {
		get => isLearningTable;
		set => isLearningTable = value;
	}

	[XmlAttribute(AttributeName = "noCapitals")]
	public bool StripCapitals {
		get => stripCapitals;
		set => stripCapitals = value;
	}

	/// <summary>
	/// Gets or sets the foreign language method for forward translation.
	/// </summary>
	/// <value>The method.</value>
	[XmlAttribute(AttributeName = "foreignLngMethod2Forward")]
	public string ForeignLngMethod2Forward {
		get => foreignLngMethod2Forward!;
		set => foreignLngMethod2Forward = value;
	}

	/// <summary>
	/// Gets or sets the grade.
	/// </summary>
	/// <value>The grade.</value>
	[XmlAttribute(AttributeName = "Grade")]
	public int Grade {
		get => grade;
		set => grade = value;
	}

	[XmlAttribute(AttributeName = "TechnicalPassagePrefix")]
	public string? TechnicalPassagePrefix {
		get => technicalPassagePrefix;
		set => technicalPassagePrefix = value;
	}

	/// <summary>
	/// Binds character content that sits alongside the tableId and files elements.
	/// </summary>
	[XmlText]
	public string Text {
		get => text!;
		set => text = value;
	}

	[XmlElement(ElementName = "files")]
	public Files? Files {
		get => files;
		set => files = value;
	}
}

[XmlRoot(ElementName = "translators")]
public class Translators {
	private List< Translator>? translatorList;

	[XmlElement(ElementName = "translator")]
	public List< Translator>? Translator {
		get => translatorList;
		set => translatorList = value;
	}
}
