using System;

/// <summary>
/// Calls a callback only when one was given, so a null callback is allowed.
/// </summary>
public static class ActionExtensions
{
    public static void InvokeSafely(this Action action)
    {
        if (action != null)
            action();
    }

    public static void InvokeSafely<T>(this Action<T> action, T arg)
    {
        if (action != null)
            action(arg);
    }

    public static void InvokeSafely<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
    {
        if (action != null)
            action(arg1, arg2);
    }
}
