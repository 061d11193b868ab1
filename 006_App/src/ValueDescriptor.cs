/*
 * Describes one value by a name, a runtime type, a GraphOption kind and a label, and gives it
 * value semantics. Equality and hashing cover all four fields plus a fixed descriptor type, Clone
 * copies through the protected copy constructor, and Deconstruct unpacks the fields in constructor
 * order. ToString builds its text from resource strings fetched by numeric id, with AppendFields
 * supplying the field part. The setters make it mutable, so equality and hash code follow the
 * current field values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

public sealed class ValueDescriptor : IEquatable<ValueDescriptor>
{
    private string _name;
    private Type _valueType;
    private GraphOption _kind;
    private string _label;

    public ValueDescriptor(string name, Type valueType, GraphOption kind, string label)
    {
        _name = name;
        _valueType = valueType;
        _kind = kind;
        _label = label;
    }

    /// <summary>
    /// Copies the four field references from the source, so the string and Type objects are shared,
    /// not duplicated.
    /// </summary>
    protected ValueDescriptor(ValueDescriptor original)
    {
        _name = original._name;
        _valueType = original._valueType;
        _kind = original._kind;
        _label = original._label;
    }

    /// <summary>
    /// Always returns typeof(ValueDescriptor); Equals and GetHashCode include it, so it takes part
    /// in every comparison.
    /// </summary>
    protected Type GetDescriptorType()
    {
        return typeof(ValueDescriptor);
    }

    public string GetName()
    {
        return _name;
    }

    public void SetName(string value)
    {
        _name = value;
    }

    public Type GetValueType()
    {
        return _valueType;
    }

    public void SetValueType(Type value)
    {
        _valueType = value;
    }

    public GraphOption GetKind()
    {
        return _kind;
    }

    public void SetKind(GraphOption value)
    {
        _kind = value;
    }

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string value)
    {
        _label = value;
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(ResourceStrings.GetString(-1188425634));
        builder.Append(ResourceStrings.GetString(-1188425622));
        // AppendFields always returns true, so a space is always added before the closing brace.
        if (AppendFields(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    protected bool AppendFields(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException when the remaining stack is too small,
        // instead of overflowing while formatting.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append(ResourceStrings.GetString(-1188425616));
        // A null name, type or label appends nothing, which leaves only the separator text around
        // it.
        builder.Append((object)GetName());
        builder.Append(ResourceStrings.GetString(-1188425726));
        builder.Append((object)GetValueType());
        builder.Append(ResourceStrings.GetString(-1188425710));
        builder.Append(GetKind().ToString());
        builder.Append(ResourceStrings.GetString(-1188425695));
        builder.Append((object)GetLabel());
        return true;
    }

    public static bool operator !=(ValueDescriptor left, ValueDescriptor right)
    {
        return !(left == right);
    }

    public static bool operator ==(ValueDescriptor left, ValueDescriptor right)
    {
        // The same reference, including both null, is true; a null left with a non-null right is
        // false; otherwise Equals decides.
        return (object)left == (object)right || (object)left != null && left.Equals(right);
    }

    public override int GetHashCode()
    {
        // Each step multiplies the running value by -1521134295 and adds the next field's hash,
        // with null fields hashing to 0; the arithmetic wraps on overflow in the default unchecked
        // context.
        return (((EqualityComparer<Type>.Default.GetHashCode(GetDescriptorType()) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(_name)) * -1521134295
            + EqualityComparer<Type>.Default.GetHashCode(_valueType)) * -1521134295
            + EqualityComparer<GraphOption>.Default.GetHashCode(_kind)) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(_label);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ValueDescriptor);
    }

    public bool Equals(ValueDescriptor other)
    {
        // Strings compare ordinally and case-sensitively, and two null fields count as equal.
        return (object)this == (object)other
            || (object)other != null
            && GetDescriptorType() == other.GetDescriptorType()
            && EqualityComparer<string>.Default.Equals(_name, other._name)
            && EqualityComparer<Type>.Default.Equals(_valueType, other._valueType)
            && EqualityComparer<GraphOption>.Default.Equals(_kind, other._kind)
            && EqualityComparer<string>.Default.Equals(_label, other._label);
    }

    public ValueDescriptor Clone()
    {
        return new ValueDescriptor(this);
    }

    /// <summary>
    /// Lets callers write var (name, type, kind, label) = descriptor, in the same order as the
    /// constructor.
    /// </summary>
    public void Deconstruct(out string name, out Type valueType, out GraphOption kind, out string label)
    {
        name = GetName();
        valueType = GetValueType();
        kind = GetKind();
        label = GetLabel();
    }
}
