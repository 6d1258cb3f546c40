/*
 * Contract for option controls exposing settings as a keyed dictionary.
 */
using System.Collections.Generic;

namespace Alrivel.TransformerPad
{
    public interface IParameterable
    {
        Dictionary<string, object> Parameters { get; }

        void SetExample(string example);
    }
}
