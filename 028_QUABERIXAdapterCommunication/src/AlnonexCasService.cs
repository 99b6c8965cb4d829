/*
 * Shows the CAS login window as a modal dialog, centered on screen when no owner is given, and on
 * a true result fetches user and permission data into the window's credential. It then stores that
 * credential, passes it to Authentication.Instance and marks the service as logged in.
 */
using System.Windows;

namespace QUABERIX.Adapter.Communication
{
    public class AlnonexCasService
    {
        public string PermissionUrl { get; set; }

        public static AlnonexCasService Instance { get; } = new AlnonexCasService();

        public BusinessCredential Credential { get; private set; }

        public bool IsLogin { get; private set; }

        public AlnonexCasService()
        {

        }
        public AlnonexCasService(string permissionUrl)
        {
            this.PermissionUrl = permissionUrl;
        }

        public bool Login(Window owner)
        {
            var dialog = new QuaberixCasWindow(PermissionUrl);
            if (owner != null) dialog.Owner = owner;
            else dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var result = dialog.ShowDialog();
            if (result == true)
            {
                // This must follow a true dialog result, because the window creates its credential
                // only after the browser reaches the permission URL.
                dialog.GetPermission();
                this.Credential = dialog.Credential;
                Authentication.Instance.SetCredential(this.Credential);
                this.IsLogin = true;
                return true;
            }

            return false;
        }

    }
}
