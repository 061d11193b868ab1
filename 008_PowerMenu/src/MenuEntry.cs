/*
 * Holds one menu entry as an immutable value: a nullable path, a name and a display name, set only
 * at construction or in an init block. Equality, hashing, ToString and Deconstruct all read the
 * same three properties, so two instances with equal strings act as one key in dictionaries and
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

public sealed class MenuEntry : IEquatable<MenuEntry>
{
    /// <summary>
    /// 初始化 MenuEntry 的新实例
    /// </summary>
    public MenuEntry(string? FullPath, string Name, string DisplayName)
    {
        this.FullPath = FullPath;
        this.Name = Name;
        this.DisplayName = DisplayName;
    }

    protected MenuEntry(MenuEntry original)
    {
        FullPath = original.FullPath;
        Name = original.Name;
        DisplayName = original.DisplayName;
    }

    protected Type GetEntryType() => typeof(MenuEntry);

    public string? FullPath { get; init; }

    public string Name { get; init; }

    public string DisplayName { get; init; }

    public override string ToString()
    {
        // Produces, for example, PinnedAppDto { FullPath = C:\a.lnk, Name = a, DisplayName = A };
        // a null FullPath appends nothing, leaving "FullPath = ," in the text.
        StringBuilder builder = new StringBuilder("PinnedAppDto");
        builder.Append(" { ");
        if (AppendMembers(builder))
            builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    protected bool AppendMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException instead of overflowing the stack when too
        // little stack space is left.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("FullPath = ");
        builder.Append((object?)FullPath);
        builder.Append(", ");
        builder.Append("Name = ");
        builder.Append((object?)Name);
        builder.Append(", ");
        builder.Append("DisplayName = ");
        builder.Append((object?)DisplayName);
        return true;
    }

    public static bool operator !=(MenuEntry? left, MenuEntry? right) => !(left == right);

    /// <summary>
    /// Two nulls compare equal, and a null never equals a non-null; Equals is only called when the
    /// left side is non-null.
    /// </summary>
    public static bool operator ==(MenuEntry? left, MenuEntry? right) => (object?)left == right || ((object?)left != null && left.Equals(right));

    public override int GetHashCode()
    {
        // Combines the type hash and the three string hashes by multiply-and-add; overflow wraps
        // in the default unchecked context, so negative results are normal.
        return ((EqualityComparer<Type>.Default.GetHashCode(GetEntryType()) * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(FullPath)) * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(Name)) * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(DisplayName);
    }

    public override bool Equals(object? obj) => Equals(obj as MenuEntry);

    public bool Equals(MenuEntry? other)
    {
        // Strings compare ordinally, so "Word" and "word" are different entries; the type check
        // always passes here because GetEntryType returns one fixed type.
        return (object?)this == other || ((object?)other != null && GetEntryType() == other.GetEntryType() && EqualityComparer<string?>.Default.Equals(FullPath, other.FullPath) && EqualityComparer<string?>.Default.Equals(Name, other.Name) && EqualityComparer<string?>.Default.Equals(DisplayName, other.DisplayName));
    }

    public MenuEntry Clone() => new(this);

    public void Deconstruct(out string? FullPath, out string Name, out string DisplayName)
    {
        FullPath = this.FullPath;
        Name = this.Name;
        DisplayName = this.DisplayName;
    }
}
