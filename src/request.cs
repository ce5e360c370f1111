/*
 * Parameter map for a call, created empty so builders can add entries directly.
 */
using System.Collections.Generic;

public class request {
    public Dictionary<string, object> call_params;

    public request()
    {
        call_params = new Dictionary<string, object>();
    }
}
