/*
 * Lists the pages the app can show, including a not-authorized state.
 */
namespace TriMobile.ViewModels
{
    public enum VisiblePages
    {
        NotAuthorized,
        Mechanic,
        Assignment,
        Invoices,
        Products,
        Messages,
        Settings
    }
}
