namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// A failure the object server reports in place of a return value, or the client finds on
    /// its own.
    /// </summary>
    public enum ObjectServerErrorCode
    {
        /// <summary>The server sent nothing, or not in time.</summary>
        EmptyResponseOrTimeout,
        /// <summary>The server could not decrypt the request with the session key.</summary>
        BadDecrypt,
        /// <summary>The key of this session was already handed out.</summary>
        SessionKeyIssued
    }
}
