namespace GarveLor
{
    /// <summary>
    /// Image folder and file names passed by name to App.ConvertImage.
    /// </summary>
    public static class CommonResource
    {
        public const string Action = "Action";
        public const string action_toolbarmore = "action_toolbarmore";
    }
}
