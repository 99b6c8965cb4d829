/*
 * Request type declaring no members, so it carries no parameters.
 */
namespace OBVITIX
{
    public class TALBERIAReqQrySysConfigField
    {
    }
}
