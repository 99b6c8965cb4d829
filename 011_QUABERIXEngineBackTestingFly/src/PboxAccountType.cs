/*
 * Names two interface kinds; PBOX_UFX_INTERFACE is zero and thus the default value.
 */
namespace QUABERIX.Engine.BackTesting.Fly
{
    public enum PboxAccountType
    {
        PBOX_PT_INTERFACE = 1,
        PBOX_UFX_INTERFACE = 0
    }
}
