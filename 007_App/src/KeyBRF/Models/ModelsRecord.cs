namespace KeyBRF.Models
{
	/// <summary>
	/// Represents the core document data during export operations.
	/// </summary>
	public record ExportData
	{
		public string FilePath;
		public string Content;

		public ExportData(string filePath, string content)
		{
			FilePath = filePath;
			Content = content;
		}
	}
	
	/// <summary>
	/// Represents the structured data returned from import operations.
	/// Contains both the original file path and the parsed content.
	/// </summary>
	/// <remarks>
	/// This record provides value semantics for import data comparison.
	/// </remarks>
	public record ImportData
	{
		/// <summary>
		/// Record equality compares SourcePath and BrailleContent, so imports with the same path
		/// and content are equal.
		/// </summary>
		public string SourcePath;
		public string BrailleContent;

		/// <summary>
		/// filePath fills SourcePath and content fills BrailleContent.
		/// </summary>
		public ImportData(string filePath, string content)
		{
			SourcePath = filePath;
			BrailleContent = content;
		}
	}
}
