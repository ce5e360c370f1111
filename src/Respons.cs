/*
 * Wraps a string-to-string dictionary that starts empty; the setter can replace it, including with
 * null.
 */
using System.Collections.Generic;

public class respons
{
    private Dictionary<string, string> _respons;

    public respons() 
    {
        _respons = new Dictionary<string, string>();
    }
    public Dictionary<string, string> Response
    {
        get { return _respons; }
        set { _respons = value; }
    }

}
