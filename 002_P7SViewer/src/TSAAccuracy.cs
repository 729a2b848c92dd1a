/*
 * Holds a timestamp's accuracy parts as text; unset parts stay null.
 */
using System;

public class TSAAccuracy
{
    public String Seconds { get; internal set; }

    public String Milliseconds { get; internal set; }

    public String Microseconds { get; internal set; }
}
