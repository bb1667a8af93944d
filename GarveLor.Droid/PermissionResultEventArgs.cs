using System;
using Android.Content.PM;

namespace GarveLor.Droid
{
    /// <summary>
    /// The answer to a permission request, as MainActivity.OnRequestPermissionsResult receives it.
    /// </summary>
    public class PermissionResultEventArgs : EventArgs
    {
        public PermissionResultEventArgs(int requestCode, string[] permissions, Permission[] grantResults)
        {
            RequestCode = requestCode;
            Permissions = permissions;
            GrantResults = grantResults;
        }

        public int RequestCode { get; }
        public string[] Permissions { get; }
        public Permission[] GrantResults { get; }
    }
}
