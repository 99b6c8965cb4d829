/*
 * Request type with no members; an instance holds no data.
 */
namespace OBVITIX
{
    public class TALBERIAReqBillConfirmField
    {

    }
}
