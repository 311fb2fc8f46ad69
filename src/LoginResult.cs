/// <summary>
/// Result of a login lookup, with the causes of failure noted on each value.
/// </summary>
public enum LoginResult
{
    SUCCESS,
    ERROR_SEARCH, //User not found
    ERROR_UNKNOWN, //Could not get user
    ERROR_NO_ACCESS //User is not an administrator
}
