/*
 * Fetches the Act system description from api/system once per instance and keeps it in _system.
 * Later GetSystem calls return that same object without sending a request.
 */
using Alrivel.Menhir.Formats.Act.Objects;
using Alrivel.Menhir.Net;
using System;
using System.Threading.Tasks;

namespace Alrivel.Menhir.Formats.Act
{
    public class ActSystemApi
    {
        protected readonly WebApiRestClientBase _client;
        protected readonly ActConfiguration _config;

        public ActSystemApi(WebApiRestClientBase client, ActConfiguration config)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        /// <summary>
        /// This stays null until a fetch returns a non-null result, so a null reply leads to a
        /// fresh request on the next call.
        /// </summary>
        private ActSystem _system;

        public async Task<ActSystem> GetSystem()
        {
            if (_system == null)
            {
                var uri = ActRoute.CreateRoute(_config.BaseAddress, ActRoute.System);
                _system = await _client.GetObject<ActSystem>(uri);
            }

            return _system;
        }
    }
}
