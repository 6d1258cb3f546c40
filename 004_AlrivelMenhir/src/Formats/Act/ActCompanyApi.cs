/*
 * Binds the generic Act CRUD calls to companies. Every ActApiBase method builds its URI from the
 * api/companies route returned here.
 */
using Alrivel.Menhir.Formats.Act.Objects;
using Alrivel.Menhir.Net;


namespace Alrivel.Menhir.Formats.Act
{
    public class ActCompanyApi : ActApiBase<ActCompany>
    {
        public ActCompanyApi(ActWebApiClient client, ActConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute()
        {
            return ActRoute.Companies;
        }
    }
}
