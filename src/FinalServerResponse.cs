/*
 * Wraps a single respons object. The constructor builds one and gives it a fresh empty string
 * dictionary, so Response is not null on a new instance.
 */
using UnityEngine;
using System.Collections.Generic;


public class FinalServerResponse
{
    private respons _ServerResponse;

    public FinalServerResponse()
    { 
        _ServerResponse = new respons();
        _ServerResponse.Response = new Dictionary<string, string>();
    }


    public respons ServerResponse
    {
        get { return _ServerResponse; }
        set { _ServerResponse = value; }
    }
}
