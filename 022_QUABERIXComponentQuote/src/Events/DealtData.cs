/*
 * Defines the callback signature that status-change event subscribers must match.
 */
namespace Events
{
    delegate void StatusChangedHandler(object sender, StatusEventArgs e);
}
