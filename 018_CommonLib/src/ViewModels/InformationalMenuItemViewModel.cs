
/*
 * A menu item that only displays information; triggering it does nothing.
 */
namespace CommonLib.ViewModels
{
    public class InformationalMenuItemViewModel : AbstractBaseMenuItemViewModel
    {
        public InformationalMenuItemViewModel()
        {

        }

        #region override methods

        public override void TriggerItem()
        {

        }

        #endregion
    }
}
