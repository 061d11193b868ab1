using System.Diagnostics.CodeAnalysis;

[assembly: SuppressMessage("Style", "IDE0028:Simplify collection initialization", Justification = "Code clarity", Scope = "member", Target = "~F:FileManagerLib.Models.Comparers.ApplicationMessageContextComparer.Instance")]
