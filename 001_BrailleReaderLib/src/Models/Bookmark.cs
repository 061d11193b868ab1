/*
 * Entity for a named position in a braille document, with a database-generated key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;


namespace BrailleReaderLib.Models
{
    [PrimaryKey(nameof(BookmarkId))]
    public class Bookmark
    {
        public Bookmark(string name, int position)
        {
            this.Position = position;
            this.Name = name;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int BookmarkId { get; set; }

        public int Position { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Virtual so the lazy-loading proxy can load the linked document on first access.
        /// </summary>
        public virtual BrailleDocument Document { get; set; }
    }
}
