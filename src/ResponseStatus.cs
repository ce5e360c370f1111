/*
 * Carries a status string and an info dictionary keyed by int, which the constructor creates
 * empty.
 */
using System.Collections.Generic;

public class ResponseStatus
{
    private string Status;

    public Dictionary<int, string> info;

    public ResponseStatus()
    {
        info = new Dictionary<int, string>();
    }
    public string status
    {
        get { return Status; }
        set { Status = value; }
    }
}
