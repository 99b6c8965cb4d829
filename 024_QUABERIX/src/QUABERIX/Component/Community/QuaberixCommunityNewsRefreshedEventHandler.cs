/*
 * Declares the delegate signature, taking a sender and event data, used for news-refreshed
 * notifications.
 */
namespace QUABERIX.Component.Community
{
    public delegate void QuaberixCommunityNewsRefreshedEventHandler(object sender, QuaberixCommunityNewsRefreshedEventArgs e);
}
