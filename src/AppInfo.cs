/// <summary>
/// Holds app version and update data as plain properties over private fields. The constructor
/// zeroes the numeric fields and empties the URL, while the message, update and reset-list strings
/// stay null until they are set.
/// </summary>
public class AppInfo
{
    private int _appId;
    private int _appType;
    private int _latestBuildNumber;
    private string appURL;
    private string _isUpdateAvailable;
    private string _alertMessage;
	private string _clearList;

    public AppInfo()
    {
        appId = 0;
        _appType = 0;
        _latestBuildNumber = 0;
        appURL = string.Empty;
    }

    public int appId
    {
        get { return _appId; }
        set { _appId = value; }
    }
    public int appType
    {
        get { return _appType; }
        set { _appType = value; }
    }
    public int latestBuildNumber
    {
        get { return _latestBuildNumber; }
        set { _latestBuildNumber = value; }
    }
    /// <summary>
    /// marketURL reads and writes the appURL field, so both names refer to one stored value.
    /// </summary>
    public string marketURL
    {
        get { return appURL; }
        set { appURL = value; }
    }
    /// <summary>
    /// isUpdateAvailable and isResetLocalLists are strings, not bools, so callers compare text
    /// rather than test a flag.
    /// </summary>
    public string isUpdateAvailable
    {
        get { return _isUpdateAvailable; }
        set { _isUpdateAvailable = value; }
    }

    public string message
    {
        get { return _alertMessage; }
        set { _alertMessage = value; }
    }

    public string isResetLocalLists
	{
		get { return _clearList; }
		set { _clearList = value; }
		
	}

}
