/// <summary>
/// Reading mode stored per book, one row per BookId. A new instance has an empty id and mode
/// TextOnly.
/// </summary>
public class BookPreference
{
    private string bookId = string.Empty;

    private LoadOptions preferredMode = LoadOptions.TextOnly;

    public BookPreference()
    {
    }

    [System.ComponentModel.DataAnnotations.Key]
    public string BookId
    {
        get
        {
            return this.bookId;
        }
        set
        {
            this.bookId = value;
        }
    }

    public LoadOptions PreferredMode
    {
        get
        {
            return this.preferredMode;
        }
        set
        {
            this.preferredMode = value;
        }
    }
}
