namespace CMDBridge
{
  public partial class CSCMDApi
  {
    /// <summary>
    /// Tears down the adapter bridges this object holds, once. The frame itself belongs to the
    /// module-level factory and is only let go.
    /// </summary>
    private unsafe void adr()
    {
      if (this.released)
      {
        return;
      }
      if (this.nativeSpi != null)
      {
        Module1.TradeAdapterDeletingDestructor(this.nativeSpi, 1u);
        this.nativeSpi = null;
      }
      if (this.nativeHandler != null)
      {
        Module1.MdAdapterDeletingDestructor(this.nativeHandler, 1u);
        this.nativeHandler = null;
      }
      this.tradeCmdFrame = null;
      this.released = true;
    }
  }
}
