/*
 * Defines a fixed set of menu options as public static instances, each with an id, a display name
 * and an enabled flag. The options are then collected through reflection into a lookup keyed by
 * id. C# runs static initializers in the order they appear, so each option already exists by the
 * time the lookup is built below them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// A known menu option with its identifier and display name
/// </summary>
public sealed class MenuOption
{
    /// <summary>
    /// Key of the lookup below; every option needs an id distinct from all the others.
    /// </summary>
    private readonly string _id;
    private readonly bool _isEnabled;
    private readonly string _name;

    /// <summary>
    /// The argument order is id, name, enabled, which differs from the order the fields are
    /// declared in.
    /// </summary>
    public MenuOption(string id, string name, bool isEnabled)
    {
        _id = id;
        _isEnabled = isEnabled;
        _name = name;
    }

    public static readonly MenuOption Option01 = new("[21303384]", "[21303397]", true);
    public static readonly MenuOption Option02 = new("[21303320]", "[21303333]", true);
    public static readonly MenuOption Option03 = new("[21303513]", "[21303526]", true);
    public static readonly MenuOption Option04 = new("[21303863]", "[21303446]", true);
    public static readonly MenuOption Option05 = new("[21303436]", "[21303641]", true);
    public static readonly MenuOption Option06 = new("[21303625]", "[21303574]", true);
    public static readonly MenuOption Option07 = new("[21303566]", "[21303771]", true);
    public static readonly MenuOption Option08 = new("[21303753]", "[21303702]", true);
    public static readonly MenuOption Option09 = new("[21303708]", "[21303721]", true);
    public static readonly MenuOption Option10 = new("[21302878]", "[21302891]", true);
    public static readonly MenuOption Option11 = new("[21302809]", "[21302822]", true);
    public static readonly MenuOption Option12 = new("[21302998]", "[21303011]", true);
    public static readonly MenuOption Option13 = new("[21303016]", "[21302965]", true);
    public static readonly MenuOption Option14 = new("[21302946]", "[21303119]", true);
    public static readonly MenuOption Option15 = new("[21303163]", "[21303040]", true);
    public static readonly MenuOption Option16 = new("[21303054]", "[21303259]", true);
    public static readonly MenuOption Option17 = new("[21303237]", "[21303186]", true);
    public static readonly MenuOption Option18 = new("[21303183]", "[21302356]", true);
    public static readonly MenuOption Option19 = new("[21302343]", "[21302380]", true);
    public static readonly MenuOption Option20 = new("[21302274]", "[21302319]", true);
    /// <summary>
    /// Option21 and Option41 are the only options built with the enabled flag false.
    /// </summary>
    public static readonly MenuOption Option21 = new("[21302466]", "[21302511]", false);
    public static readonly MenuOption Option22 = new("[21302424]", "[21302437]", true);
    public static readonly MenuOption Option23 = new("[21302610]", "[21302655]", true);
    public static readonly MenuOption Option24 = new("[21302628]", "[21302577]", true);
    public static readonly MenuOption Option25 = new("[21302565]", "[21302770]", true);
    public static readonly MenuOption Option26 = new("[21305743]", "[21302765]", true);
    public static readonly MenuOption Option27 = new("[21302661]", "[21301842]", true);
    public static readonly MenuOption Option28 = new("[21301829]", "[21301778]", true);
    public static readonly MenuOption Option29 = new("[21301774]", "[21301979]", true);
    public static readonly MenuOption Option30 = new("[21301953]", "[21301998]", true);
    public static readonly MenuOption Option31 = new("[21301915]", "[21301920]", true);
    public static readonly MenuOption Option32 = new("[21302110]", "[21302123]", true);
    public static readonly MenuOption Option33 = new("[21302032]", "[21302077]", true);
    public static readonly MenuOption Option34 = new("[21302056]", "[21302261]", true);
    public static readonly MenuOption Option35 = new("[21302164]", "[21302177]", true);
    public static readonly MenuOption Option36 = new("[21301338]", "[21301351]", true);
    public static readonly MenuOption Option37 = new("[21301264]", "[21301309]", true);
    public static readonly MenuOption Option38 = new("[21301464]", "[21301477]", true);
    /// <summary>
    /// Option39 shares its display name with Option18; only ids must be distinct, so this does not
    /// clash in the lookup.
    /// </summary>
    public static readonly MenuOption Option39 = new("[21301396]", "[21302356]", true);
    public static readonly MenuOption Option40 = new("[21301409]", "[21301582]", true);
    public static readonly MenuOption Option41 = new("[21301607]", "[21301516]", false);
    public static readonly MenuOption Option42 = new("[21301537]", "[21301710]", true);
    public static readonly MenuOption Option43 = new("[21301650]", "[21301695]", true);
    public static readonly MenuOption Option44 = new("[21301679]", "[21300852]", true);

    /// <summary>
    /// Reads every public static field declared on this class, keeps the values that are MenuOption
    /// instances and keys them by id. Declaring this field above the options would make them read
    /// as null; OfType would drop those, leaving the lookup empty. Two options with the same id
    /// would make ToDictionary throw during static initialization.
    /// </summary>
    private static readonly Dictionary<string, MenuOption> _optionsById = typeof(MenuOption)
        .GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public)
        .Select(field => field.GetValue(null))
        .OfType<MenuOption>()
        .ToDictionary(option => option._id);

    /// <summary>
    /// Only the name is exposed; the id and enabled flag stay private.
    /// </summary>
    public string Name => _name;
}
