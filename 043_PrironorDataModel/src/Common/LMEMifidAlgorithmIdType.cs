/*
 * Algorithm identifier kind: InternalAlgo is 0 and ExternalAlgo is 1, by declaration order.
 */
namespace Prironor.DataModel.Common
{
  public enum LMEMifidAlgorithmIdType
  {
    InternalAlgo,
    ExternalAlgo
  }
}
