/*
 * Two plain data holders: TopalResponse with a single Message, and TopalAccessToken with token
 * fields where expires_in may be absent.
 */
namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalResponse
    {
        public string Message { get; set; }
    }

    public class TopalAccessToken
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public int? expires_in { get; set; }
        public string userName { get; set; }
    }
}
