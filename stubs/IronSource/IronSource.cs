// Stand-in for the ironSource ads SDK: it keeps the consent it is told and prints it. Not ironSource's code.
using System;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    public bool? Consent { get; private set; }

    public void setConsent(bool consent)
    {
        Consent = consent;
        Console.WriteLine($"[ads] ironSource consent {consent}");
    }
}
