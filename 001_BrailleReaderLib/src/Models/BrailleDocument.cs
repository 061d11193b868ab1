/*
 * Entity for a braille file the reader has opened, keeping its path, content checksum, cursor
 * position and last-opened time.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace BrailleReaderLib.Models
{
    [PrimaryKey(nameof(DocumentId))]
    public class BrailleDocument
    {
        /// <summary>
        /// Leaves CheckSum empty, so the checksum lookup in
        /// BrailleDocumentRepository.GetDocumentByFilePath won't find this record until one is set.
        /// </summary>
        public BrailleDocument(string filePath)
        {
            this.FilePath = filePath;
            this.CheckSum = string.Empty;
            this.FileName = Path.GetFileName(filePath);
            this.CursorPosition = 0;
            this.LastOpened = DateTime.Now;
        }

        public BrailleDocument(string filePath, string checkSum, string fileName)
        {
            this.FilePath = filePath;
            this.CheckSum = checkSum;
            this.FileName = fileName;
            this.CursorPosition = 0;
            this.LastOpened = DateTime.Now;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int DocumentId { get; set; }

        public string FilePath { get; set; }
        
        public string CheckSum { get; set; }

        public string FileName { get; set; }
    
        public int CursorPosition { get; set; }
    
        /// <summary>
        /// Local time; GetLastOpenDocument treats the row with the latest value as the open
        /// document.
        /// </summary>
        public DateTime LastOpened { get; set; }

    }
}
