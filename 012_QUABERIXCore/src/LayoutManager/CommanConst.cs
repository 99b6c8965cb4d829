using System;

namespace QUABERIX.Core.LayoutManager
{
  public class CommanConst
  {
    #region 用于元素的吸附
    /// <summary>
    /// 吸附动作触发的距离，元素的位置从（接近吸附点的距离 + SnapInterval）位置开始触发
    /// </summary>
    public const int SnapInterval = 10;
    /// <summary>
    /// 吸附间像素
    /// </summary>
    public const int SnapSpliter = 1;
    #endregion


    /// <summary>
    /// 最大元素宽度
    /// </summary>
    public const Int32 MaxLayoutElementWith = 1900;
    /// <summary>
    /// 最大元素高度
    /// </summary>
    public const Int32 MaxLayoutElementHeight = 1000;
  }
}
