/*
 * Holds one update entry: where it is, its name and source, the installed and offered versions,
 * and an update status. The two message methods map UpToDate and UpdateAvailable to text from
 * ResourceStrings and every other status to an empty string. The detailed message also adds the
 * offered version. The == and != operators compare entries by name, location and both versions.
 */
using App.Menus;

public sealed class UpdateInfo
{
    private string _name;
    private string _location;
    private string _source;

    private string _currentVersion;
    private string _updateVersion;
    private UpdateStatus _updateStatus;

    /// <summary>
    /// Location comes before name in the parameter list. Without the optional arguments, the update
    /// version is null and the status is Unknown, so both status messages start out empty.
    /// </summary>
    public UpdateInfo(string location, string name, string source, string currentVersion, string updateVersion = null, UpdateStatus updateStatus = UpdateStatus.Unknown)
    {
        _name = name;
        _location = location;
        _source = source;
        _currentVersion = currentVersion;
        _updateVersion = updateVersion;
        _updateStatus = updateStatus;
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public string GetLocation()
    {
        return _location;
    }

    public void SetLocation(string value)
    {
        _location = value;
    }

    public string GetSource()
    {
        return _source;
    }

    public void SetSource(string value)
    {
        _source = value;
    }

    public string CurrentVersion
    {
        get => _currentVersion;
        set => _currentVersion = value;
    }

    public string UpdateVersion
    {
        get => _updateVersion;
        set => _updateVersion = value;
    }

    public UpdateStatus UpdateStatus
    {
        get => _updateStatus;
        set => _updateStatus = value;
    }

    public string GetStatusMessage()
    {
        string message;
        switch (UpdateStatus)
        {
            case UpdateStatus.Unknown:
                message = string.Empty;
                break;
            case UpdateStatus.UpToDate:
                message = ResourceStrings.GetText113();
                break;
            case UpdateStatus.UpdateAvailable:
                message = ResourceStrings.GetText109();
                break;
            default:
                message = string.Empty;
                break;
        }

        return message;
    }

    public string GetDetailedStatusMessage()
    {
        string message;
        switch (UpdateStatus)
        {
            case UpdateStatus.Unknown:
                message = string.Empty;
                break;
            case UpdateStatus.UpToDate:
                message = ResourceStrings.GetText113();
                break;
            case UpdateStatus.UpdateAvailable:
                // Adds a space, an opening parenthesis and UpdateVersion to the same text
                // GetStatusMessage gives for this status; a null UpdateVersion adds nothing after
                // the parenthesis.
                message = ResourceStrings.GetText109() + " (" + UpdateVersion;
                break;
            default:
                message = string.Empty;
                break;
        }

        return message;
    }

    public static bool operator ==(UpdateInfo left, UpdateInfo right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left is null || right is null)
        {
            return false;
        }

        // String == is case-sensitive and treats two nulls as equal; Source and UpdateStatus are
        // not compared, so entries that differ only there count as equal.
        return left.Name == right.Name
               && left.GetLocation() == right.GetLocation()
               && left.CurrentVersion == right.CurrentVersion
               && left.UpdateVersion == right.UpdateVersion;
    }

    public static bool operator !=(UpdateInfo left, UpdateInfo right)
    {
        if (ReferenceEquals(left, right))
        {
            return false;
        }

        if (left is null || right is null)
        {
            return true;
        }

        // Returns exactly the negation of ==: false for the same reference, true when only one
        // side is null, and otherwise true if any of the four fields differ.
        return !(left.Name == right.Name)
               || !(left.GetLocation() == right.GetLocation())
               || !(left.CurrentVersion == right.CurrentVersion)
               || !(left.UpdateVersion == right.UpdateVersion);
    }
}
