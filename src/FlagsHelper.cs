using System;

/// <summary>
/// Bit operations on [Flags] enums.
/// </summary>
public static class FlagsHelper
{
    /// <summary>
    /// True when the two values share any bit.
    /// </summary>
    public static bool IsSet<T>(T flags, T flag) where T : struct, Enum
    {
        return (Convert.ToInt64(flags) & Convert.ToInt64(flag)) != 0;
    }

    public static void Set<T>(ref T flags, T flag) where T : struct, Enum
    {
        flags = (T)Enum.ToObject(typeof(T), Convert.ToInt64(flags) | Convert.ToInt64(flag));
    }

    public static void Unset<T>(ref T flags, T flag) where T : struct, Enum
    {
        flags = (T)Enum.ToObject(typeof(T), Convert.ToInt64(flags) & ~Convert.ToInt64(flag));
    }
}
