/*
 * Contract for whoever accepts text chosen in a translation page.
 */
namespace Alrivel.Grasshopper.Interfaces
{
    public interface ITranslator
    {
        void SendTranslation(string text);
    }
}
