/*
 * Names login states, with implicit values from LoginNotRequired at 0 to Yes at 9.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public enum LoginStatus
{
    LoginNotRequired,
    LoginRequired,
    LoggedIn,
    LoginCached,
    NOT_LOGGED_IN,
    NA,
    NODATA,
    OK,
    OKOAuth2,
    Yes
}
