/*
 * Declares an empty handler class holding only a parameterless constructor with no body.
 */
using System.Windows.Forms;

using Alrivel.Grasshopper.Model;
using Alrivel.Menhir.Log;


namespace Alrivel.Grasshopper {
    public class TmxResourceHandler {


        #region Constructor
        public TmxResourceHandler() {
        }
        #endregion
    }
}
