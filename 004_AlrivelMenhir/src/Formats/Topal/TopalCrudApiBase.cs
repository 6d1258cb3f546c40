/*
 * Generic Topal CRUD calls keyed by a value-type id. Every method asks the subclass for a relative
 * route built from the TopalQuery, joins it with BaseAddress through TopalRoute, and hands the
 * HTTP work to the shared client. Ids enter the URI through ToString, so an int key of 42 becomes
 * the segment 42.
 */
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alrivel.Menhir.Formats.Topal
{
    public abstract class TopalCrudApiBase<TObject, TKey> : TopalApiBase where TObject : ITopalObject<TKey> where TKey : struct
    {
        public TopalCrudApiBase(WebApiRestClientBase client, TopalConfiguration config) : base(client, config) { }

        public Task<List<TObject>> GetAll(TopalQuery query)
        {
            var uri = TopalRoute.CreateRoute(_config.BaseAddress, GetRelativeRoute(query));

            return _client.GetObjects<TObject>(uri);
        }

        public Task<TObject> GetById(TKey id, TopalQuery query)
        {
            var uri = TopalRoute.CreateObjectIdRoute(_config.BaseAddress, GetRelativeRoute(query), id.ToString());

            return _client.GetObject<TObject>(uri);
        }

        /// <summary>
        /// Returns the object on success and default(TObject) on not found. Other failures go to
        /// ThrowOnFail, and default(TObject) comes back only if that call does not throw.
        /// </summary>
        public async Task<TObject> FindById(TKey id, TopalQuery query)
        {
            var uri = TopalRoute.CreateObjectIdRoute(_config.BaseAddress, GetRelativeRoute(query), id.ToString());

            var response = await _client.FindObject<TObject>(uri);

            if (response.IsSuccess)
                return response.Object;

            if (response.IsNotFound)
                return default(TObject);

            response.ThrowOnFail();

            return default(TObject);
        }

        /// <summary>
        /// Passes a null id to address the collection. Unlike the Act Insert, this returns the
        /// object that PostObject yields.
        /// </summary>
        public Task<TObject> Insert(TObject value, TopalQuery query)
        {
            var uri = TopalRoute.CreateObjectIdRoute(_config.BaseAddress, GetRelativeRoute(query), null);

            return _client.PostObject(uri, value);
        }

        /// <summary>
        /// The key comes from value.id, so the object must already carry its id.
        /// </summary>
        public Task Update(TObject value, TopalQuery query)
        {
            var uri = TopalRoute.CreateObjectIdRoute(_config.BaseAddress, GetRelativeRoute(query), value.id.ToString());

            return _client.PutObject(uri, value);
        }

        public Task Delete(TKey id, TopalQuery query)
        {
            var uri = TopalRoute.CreateObjectIdRoute(_config.BaseAddress, GetRelativeRoute(query), id.ToString());

            return _client.DeleteObject(uri);
        }
    }
}
