/*
 * Binds the generic Act CRUD calls to contacts. Every ActApiBase method builds its URI from the
 * api/contacts route returned here.
 */
using Alrivel.Menhir.Formats.Act.Objects;
using Alrivel.Menhir.Net;

namespace Alrivel.Menhir.Formats.Act
{
    public class ActContactApi : ActApiBase<ActContact>
    {
        public ActContactApi(ActWebApiClient client, ActConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute()
        {
            return ActRoute.Contacts;
        }
    }
}
