using System;
using System.Linq;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Finance;

/// <summary>
/// Represents a Swiss 27-digit reference number.
/// </summary>
[System.Diagnostics.DebuggerDisplay("Text = {Text}")]
public class SwissReferenceNumber
{
    public const int BankNumberLength = 6;
    public const string EmptyBankNumber = "000000";
    public const int CustomerNumberLength = 20;
    private const int ChecksumLength = 1;
    /// <summary>
    /// 6 + 20 + 1 = 27.
    /// </summary>
    public const int MaxLength = 27;

    #region Properties

    /// <summary>
    /// Settable directly; Create and Number left-pad it to 6 digits.
    /// </summary>
    public string BankNumber { get; set; }  // 6 digits - may be empty
    public string CustomerNumber { get; set; } // 20 digits
    public ushort Checksum { get; private set; } // 1 digit
    public bool ChecksumCorrect { get; private set; }

    /// <summary> Whether reference number is valid by checksum calculation </summary>
    public bool IsValid => ChecksumCorrect;

    /// <summary> 26-digit number without checksum. </summary>
    public string Number => $"{BankNumber.PadLeft(BankNumberLength, '0')}{CustomerNumber.PadLeft(CustomerNumberLength, '0')}";

    /// <summary> Full 27-digit number </summary>
    public string Text => $"{Number}{Checksum}";

    /// <summary> 5-group parted 27-digit number </summary>
    public string ToFormatted()
    {
        var formatter = new GroupFormatter(5, ' ', true);
        return formatter.Format(Text);
    }

    #endregion

    #region Operations

    /// <summary>
    /// Sets the reference number given a textual reference number.
    /// </summary>
    /// <param name="refNumber">textual reference number</param>
    public void Set(string refNumber)
    {
        // Core validations
        Assertor.CheckArgumentEmpty("refNumber", refNumber);
        // Length above 27 throws before any padding.
        Assertor.CheckArgumentLength("refNumber", refNumber, null, MaxLength);

        // Prepare
        refNumber = refNumber.PadLeft(MaxLength, '0');

        // Split
        BankNumber = refNumber.Substring(0, BankNumberLength);
        CustomerNumber = refNumber.Substring(BankNumberLength, CustomerNumberLength);
        // Shorter input is left-padded with zeros, so "12345" splits into "000000" +
        // "000000000000000001234" + checksum "5". Parsing the last digit throws on a non-digit
        // before the digit check below runs.
        Checksum = ushort.Parse(refNumber.Substring(refNumber.Length - 1));

        // Full check
        if (!BankNumber.HasDigitsOnly() || !CustomerNumber.HasDigitsOnly())
        {
            throw new System.Exception("Only digits are allowed inside a reference number");
        }

        // A wrong checksum does not throw; it only sets ChecksumCorrect to false.
        ChecksumCorrect = SwissPayInSlipChecksumCalculator.Instance.IsCorrect(Number, Checksum); // Check checksum
    }

    /// <summary>
    /// Create a reference number based on the bank number and customer number and calculate the checksum.
    /// </summary>
    public void Create()
    {
        // Core validations
        if (string.IsNullOrEmpty(BankNumber) || BankNumber.Length > BankNumberLength)
        {
            // Only lengths are checked here; the digits are not. Shorter parts are zero-padded by
            // Number.
            throw new System.Exception($"{nameof(BankNumber)} '{BankNumber}' is empty or greater than {BankNumberLength}");
        }

        if (string.IsNullOrEmpty(CustomerNumber) || CustomerNumber.Length > CustomerNumberLength)
        {
            throw new System.Exception($"{nameof(CustomerNumber)} '{CustomerNumber}' is empty or greater than {CustomerNumberLength}");
        }

        // Calculate
        Checksum = SwissPayInSlipChecksumCalculator.Instance.Calculate(Number);
        // The checksum was just computed, so it is correct by construction.
        ChecksumCorrect = true;
    }

    #endregion

    #region Helpers

    private static string Clean(string data)
    {
        // Keeps only the characters char.IsDigit accepts, so spaces in "21 00000 ..." are removed.
        // Null stays null.
        return data == null ? null : new string(data.Where(c => char.IsDigit(c)).ToArray());
    }
    #endregion

    #region Validation and Parsing

    /// <summary>
    /// Returns false instead of throwing, for empty or overlong input.
    /// </summary>
    public static bool Validate(string refNumber)
    {
        if (string.IsNullOrEmpty(refNumber) || refNumber.Length > MaxLength)
        {
            return false;
        }

        // CanCalculate gates the text before ushort.Parse runs below.
        if (!SwissPayInSlipChecksumCalculator.Instance.CanCalculate(refNumber))
        {
            return false;
        }

        refNumber = refNumber.PadLeft(MaxLength, '0');
        var number = refNumber.Substring(0, refNumber.Length - 1);
        var checksum = ushort.Parse(refNumber.Substring(refNumber.Length - 1));

        return SwissPayInSlipChecksumCalculator.Instance.IsCorrect(number, checksum);
    }

    public static SwissReferenceNumber TryParse(string value, bool cleanUp = true)
    {
        try
        {
            // Any exception from Parse becomes null.
            return Parse(value, cleanUp);
        }
        catch
        {
            return null;
        }
    }

    public static SwissReferenceNumber Parse(string value, bool cleanUp = true)
    {
        if (cleanUp)
        {
            // With cleanUp off, any non-digit makes Set throw. A null value reaches Set and throws
            // there.
            value = Clean(value);
        }

        var qr = new SwissReferenceNumber();
        qr.Set(value);
        return qr;
    }

    #endregion
}
