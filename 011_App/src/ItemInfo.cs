/*
 * Holds a named item with two string values, printed as an asset name and version, and gives it
 * value equality. Equals(object), == and != all end in Equals(ItemInfo), which compares the three
 * strings, and GetHashCode hashes the same fields so the two agree. Clone copies an item through
 * the protected copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>DataModel class for an AssetItem.</summary>
public sealed class ItemInfo : IEquatable<ItemInfo>
{
    private readonly string _name;
    private string _primaryValue;
    private string _secondaryValue;

    public ItemInfo(string name, string primaryValue, string secondaryValue)
    {
        _name = name;
        _primaryValue = primaryValue;
        _secondaryValue = secondaryValue;
    }

    /// <summary>
    /// Used by Clone; strings are immutable, so after the references are copied the copy and the
    /// original can be changed separately through the setters.
    /// </summary>
    protected ItemInfo(ItemInfo original)
    {
        _name = original._name;
        _primaryValue = original._primaryValue;
        _secondaryValue = original._secondaryValue;
    }

    /// <summary>
    /// Gets the type.
    /// </summary>
    protected Type EqualityType => typeof(ItemInfo);

    public string Name
    {
        get => _name;
        init => _name = value;
    }

    public string GetPrimaryValue()
    {
        return _primaryValue;
    }

    public void SetPrimaryValue(string value)
    {
        _primaryValue = value;
    }

    public string GetSecondaryValue()
    {
        return _secondaryValue;
    }

    public void SetSecondaryValue(string value)
    {
        _secondaryValue = value;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        // Null values print as empty text, one labelled line per field.
        StringBuilder builder =
            new StringBuilder().AppendLine($"Name = {Name ?? ""}")
                .AppendLine($"AssetName = {GetPrimaryValue() ?? ""}")
                .AppendLine($"AssetVersion = {GetSecondaryValue() ?? ""}");

        return builder.ToString();
    }

    /// <summary>
    /// Prints the members.
    /// </summary>
    /// <param name="builder">The builder.</param>
    /// <returns>
    ///   <see langword="true" /> if the specified members is added; <see langword="false" /> otherwise.
    /// </returns>
    protected bool AppendMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException, before anything is appended, when too little
        // stack remains.
        RuntimeHelpers.EnsureSufficientExecutionStack();

        builder.Append("Name");
        builder.Append(" = ");
        builder.Append(Name);
        builder.Append(", ");

        builder.Append("AssetName");
        builder.Append(" = ");
        builder.Append(GetPrimaryValue());
        builder.Append(", ");

        builder.Append("AssetVersion");
        builder.Append(" = ");
        builder.Append(GetSecondaryValue());

        // Always true; unlike ToString, the fields go on one comma-separated line and a null value
        // appends nothing.
        return true;
    }

    public static bool operator !=(ItemInfo left, ItemInfo right)
    {
        return !(left == right);
    }

    public static bool operator ==(ItemInfo left, ItemInfo right)
    {
        // Two nulls are equal by reference; a null left with a non-null right gives false;
        // otherwise the instance Equals decides.
        return ReferenceEquals(left, right) || (left is not null && left.Equals(right));
    }

    public override int GetHashCode()
    {
        // Equal items hash alike because the same fields are used, and overflow wraps in the
        // default unchecked context. The two values can change through the setters, and the hash
        // changes with them, so an item must stay unchanged while it is a key in a hash-based
        // collection.
        int hash = EqualityComparer<Type>.Default.GetHashCode(EqualityType);
        hash = hash * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_name);
        hash = hash * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_primaryValue);
        hash = hash * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_secondaryValue);
        return hash;
    }

    public override bool Equals(object obj)
    {
        // An argument that is not an ItemInfo becomes null through as, which gives false.
        return Equals(obj as ItemInfo);
    }

    public bool Equals(ItemInfo other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Strings compare case-sensitively and two nulls match; EqualityType is the same for every
        // instance of this sealed class.
        return other is not null
               && EqualityType == other.EqualityType
               && EqualityComparer<string>.Default.Equals(_name, other._name)
               && EqualityComparer<string>.Default.Equals(_primaryValue, other._primaryValue)
               && EqualityComparer<string>.Default.Equals(_secondaryValue, other._secondaryValue);
    }

    public ItemInfo Clone()
    {
        return new ItemInfo(this);
    }

    public void Deconstruct(out string name, out string primaryValue, out string secondaryValue)
    {
        name = Name;
        primaryValue = GetPrimaryValue();
        secondaryValue = GetSecondaryValue();
    }
}
