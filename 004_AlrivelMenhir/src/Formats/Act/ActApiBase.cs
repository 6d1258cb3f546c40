/*
 * Generic CRUD access to one Act resource collection. Each method builds a URI from the configured
 * BaseAddress plus the route a subclass returns from GetRelativeRoute, then hands the HTTP call
 * and deserialization to the shared WebApiRestClientBase. Single-object calls append the id as the
 * last path segment.
 */
using Alrivel.Menhir.Formats.Act.Objects;
using Alrivel.Menhir.Net;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alrivel.Menhir.Formats.Act
{
    public abstract class ActApiBase<T> where T : IActObject
    {
        protected readonly WebApiRestClientBase _client;
        protected readonly ActConfiguration _config;

        /// <summary>
        /// The relative route for the resource, such as api/contacts. It is read again on every
        /// call to build the URI.
        /// </summary>
        protected abstract string GetRelativeRoute();

        public ActApiBase(WebApiRestClientBase client, ActConfiguration config)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public Task<List<T>> GetAll()
        {
            var uri = ActRoute.CreateRoute(_config.BaseAddress, GetRelativeRoute());

            return _client.GetObjects<T>(uri);
        }

        /// <summary>
        /// Unlike FindById, this leaves any non-success outcome to GetObject.
        /// </summary>
        public Task<T> GetById(string id)
        {
            var uri = ActRoute.CreateSingleRoute(_config.BaseAddress, GetRelativeRoute(), id);

            return _client.GetObject<T>(uri);
        }

        /// <summary>
        /// Returns the object on success and default(T) on a not-found reply. Any other failure
        /// goes to ThrowOnFail, and default(T) comes back only if that call returns instead of
        /// throwing.
        /// </summary>
        public async Task<T> FindById(string id)
        {
            var uri = ActRoute.CreateSingleRoute(_config.BaseAddress, GetRelativeRoute(), id);

            var response = await _client.FindObject<T>(uri);

            if (response.IsSuccess)
                return response.Object;

            if (response.IsNotFound)
                return default(T);

            response.ThrowOnFail();

            return default(T);
        }

        public Task<List<T>> FindByQuery(ODataQuery query)
        {
            var uri = ActRoute.CreateRoute(_config.BaseAddress, GetRelativeRoute());

            return _client.FindObjects<T>(uri, query);
        }

        /// <summary>
        /// The id passed is null, so the URI ends in a bare slash, for example base/api/contacts/
        /// for a contact.
        /// </summary>
        public Task Insert(T value)
        {
            var uri = ActRoute.CreateSingleRoute(_config.BaseAddress, GetRelativeRoute(), null);

            return _client.PostObject(uri, value);
        }

        /// <summary>
        /// The URI segment comes from value.id. A null value throws before any request, and a null
        /// id gives the same trailing-slash URI as Insert.
        /// </summary>
        public Task Update(T value)
        {
            var uri = ActRoute.CreateSingleRoute(_config.BaseAddress, GetRelativeRoute(), value.id);

            return _client.PutObject(uri, value);
        }

        public Task Delete(string id)
        {
            var uri = ActRoute.CreateSingleRoute(_config.BaseAddress, GetRelativeRoute(), id);

            return _client.DeleteObject(uri);
        }
    }
}
