namespace Alrivel.Internal.Object
{
    /// <summary>
    /// The console licence prompt under the name the console programs use; the questions and
    /// answers are those of ConsoleLicenseAgreement.
    /// </summary>
    public class ConsoleLicenceAgreement : Alrivel.Jade.Pebbles.Object.ConsoleLicenseAgreement
    {
    }
}
