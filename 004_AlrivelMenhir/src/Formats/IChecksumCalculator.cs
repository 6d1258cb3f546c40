namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Computes and checks the check value of a number given as text.
    /// </summary>
    public interface IChecksumCalculator<T>
    {
        T Calculate(string str);

        bool CanCalculate(string str);

        bool IsCorrect(string str, T value);
    }
}
