/*
 * Marks Act objects with a string id, which ActApiBase.Update places in the URI.
 */
namespace Alrivel.Menhir.Formats.Act.Objects
{
    public interface IActObject
    {
        string id { get; }
    }
}
