/*
 * Shared base for the Topal API classes. It holds the REST client and the configuration, rejecting
 * null for either, and requires each subclass to turn a TopalQuery into its relative route.
 */
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;
using System;

namespace Alrivel.Menhir.Formats.Topal
{
    public abstract class TopalApiBase
    {
        protected readonly WebApiRestClientBase _client;
        protected readonly TopalConfiguration _config;

        protected abstract string GetRelativeRoute(TopalQuery query);

        public TopalApiBase(WebApiRestClientBase client, TopalConfiguration config)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }
    }
}
