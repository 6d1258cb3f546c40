/*
 * Turns a TopalConfiguration into the ordered form fields that TopalWebApiClient posts to the
 * token route.
 */
using System.Collections.Generic;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalCredentials
    {
        public List<KeyValuePair<string, string>> Parameters { get; private set; }

        public TopalCredentials(TopalConfiguration config)
        {
            // grant_type is fixed to password. UseSsl and KeepAlive go through bool.ToString, so
            // they are sent as True or False. A null config throws NullReferenceException here,
            // and the list keeps the order written.
            Parameters = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("grant_type",  "password"),
                new KeyValuePair<string, string>("username",    config.Username),
                new KeyValuePair<string, string>("password",    config.Password),
                new KeyValuePair<string, string>("server",      config.Server),
                new KeyValuePair<string, string>("useSSL",      config.UseSsl.ToString()),
                new KeyValuePair<string, string>("localization",config.Localization),
                new KeyValuePair<string, string>("keep_alive",  config.KeepAlive.ToString()),
            };
        }
    }
}
