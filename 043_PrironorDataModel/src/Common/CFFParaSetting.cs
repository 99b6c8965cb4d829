namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Keys of the application resources holding the position operation settings.
    /// </summary>
    public static class CFFParaSetting
    {
        public const string RES_KEY_POSITIONOPERATION_PRICESET = "RES_KEY_POSITIONOPERATION_PRICESET";
    }
}
