/*
 * Holds four independent flags and turns them into one of five message-resource texts in ToString.
 * Nested wins over everything else. Otherwise Display picks between two texts according to Full,
 * then Inline picks its own text, and a fifth text covers the case where none of these flags is
 * set.
 */
using App.GraphSettings;

public sealed class FormatSelector
{
    private bool IsInline;
    private bool IsDisplay;
    private bool IsNested;
    /// <summary>
    /// Full starts true, so a selector with only Display set returns GetText24 until SetFull(false)
    /// is called.
    /// </summary>
    private bool IsFull = true;

    public bool GetFull()
    {
        return IsFull;
    }

    public void SetFull(bool pValue)
    {
        IsFull = pValue;
    }

    public bool GetInline()
    {
        return IsInline;
    }

    public void SetInline(bool pValue)
    {
        IsInline = pValue;
    }

    public bool GetDisplay()
    {
        return IsDisplay;
    }

    public void SetDisplay(bool pValue)
    {
        IsDisplay = pValue;
    }

    public bool GetNested()
    {
        return IsNested;
    }

    public void SetNested(bool pValue)
    {
        IsNested = pValue;
    }

    public override string ToString()
    {
        string outVal;
        // The order of these checks sets precedence: with both Display and Inline set, Display
        // wins.
        if (!this.GetNested())
        {
            if (this.GetDisplay())
            {
                if (this.GetFull())
                {
                    outVal = MessageResources.GetText24();
                }
                else
                {
                    outVal = MessageResources.GetText22();
                }
            }
            else if (this.GetInline())
            {
                outVal = MessageResources.GetText21();
            }
            else
            {
                outVal = MessageResources.GetText26();
            }
        }
        else
        {
            outVal = MessageResources.GetText25();
        }

        return outVal;
    }
}
