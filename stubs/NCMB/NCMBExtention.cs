// Stand-in for the NCMB push notification plug-in: this device's push token, made once per run.
// No push is ever delivered.
using System;

public static class NCMBExtention
{
    static readonly string token = Guid.NewGuid().ToString("N");

    public static string deviceToken() { return token; }
}
