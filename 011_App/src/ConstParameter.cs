/// <summary>
/// Navigation parameter names. The updates-available dialog reads the updates under the same
/// hidden id.
/// </summary>
internal static class ConstParameter
{
    public static class Update
    {
        public static readonly string Available = StringLookup.dje_zGN2JQQLB_ejd(-611979610);
    }
}
