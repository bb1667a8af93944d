/*
 * Login outcomes built on four base values plus IpNoAuth at 5. Every other name is an alias of a
 * base value, so Granted and Denied compare equal to Success and BadRequest.
 */
namespace JalleNix
{
  public enum LoginWithCredentialsResult
  {
    Success = 1,
    BadRequest = 2,
    BadGateway = 3,
    Error = 4,
    Ok = Success,
    Granted = Success,
    Successfull = Success,
    Denied = BadRequest,
    WrongCredentials = BadRequest,
    InvalidUrl = BadGateway,
    ServerUnreachable = BadGateway,
    NotConnected = Error,
    WifiUnreachable = Error,
    IpNoAuth = 5,
  }
}
