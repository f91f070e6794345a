/*
 * Names the four states that Onshape OAuth authentication can be in.
 */
namespace OnshapeAPI
{
    public enum OnshapeOAuthStatus
    {
        Authenticated,
        Error,
        Initialized,
        IsAuthenticating
    };
}
