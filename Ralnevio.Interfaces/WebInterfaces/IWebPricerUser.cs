/*
 * Holds a user's login, password, business account id, user id and an error message.
 */
namespace Ralnevio.Interfaces.WebInterfaces
{
    public interface IWebPricerUser
    {
        string Login { get; set; }
        string Password { get; set; }
        int BusinessAccountId { get; set; }
        int TricepsUserId { get; set; }
        string ErrorMessage { get; set; }
    }
}
