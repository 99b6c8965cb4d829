namespace QUABERIX.Core.Python
{
    /// <summary>
    /// 可转换为Python字典的对象，带PyPropertyAttribute的属性由ToDict写入字典
    /// </summary>
    public interface ISupportPyDict
    {
    }
}
