namespace Prironor.DataModel.Common
{
  public enum CombOpType
  {
    /// <summary>
    /// Implicit 0 to 2, so Add is the default value.
    /// </summary>
    Add, //增加组合
    Edit,  //编辑组合
    Del   //删除组合
  }
}
