/*
 * Shows the license text on the console, asks the user to accept it and, only after a yes, asks a
 * second yes/no question whose answer IsCommercialUse reports afterwards. The console colour and
 * cursor visibility are saved before prompting and restored before returning.
 */
using System;
using Alrivel.Jade.Pebbles.Properties;
using Alrivel.Menhir.Base;


namespace Alrivel.Jade.Pebbles.Object
{
    public class ConsoleLicenseAgreement : ILicenseAgreement
    {
        private bool _licenseAccepted = false;
        private bool _isCommercialUse = false;


        /// <summary>
        /// Only "y" or "yes" counts as yes, in any letter case and with surrounding spaces; any
        /// other answer is a no. The two fields are only ever set to true here, so calling again
        /// never clears an earlier acceptance.
        /// </summary>
        public bool AskAcceptance()
        {
            ConsoleColor backColor = Console.ForegroundColor;
            bool cursorVisible = Console.CursorVisible;
            Console.CursorVisible = true;

            Console.ForegroundColor = ConsoleColor.DarkGray;
            Console.WriteLine(Resources.LicenseAgreement);
            Console.WriteLine();
            Console.ForegroundColor = ConsoleColor.DarkRed;
            Console.Write("Do you accept the license agreement? [y/n] ");

            string userInput = Console.ReadLine().Trim().ToLower();

            if(userInput == "y" || userInput == "yes")
            {
                _licenseAccepted = true;
                Console.WriteLine();
                Console.Write("Do you use the software for public purpose? [y/n] ");
                userInput = Console.ReadLine().Trim().ToLower();
                if(userInput == "y" || userInput == "yes")
                {
                    _isCommercialUse = true;
                }
            }
            Console.WriteLine();
            Console.ForegroundColor = backColor;
            Console.CursorVisible = cursorVisible;
            return _licenseAccepted;
        }

        public bool IsCommercialUse
        {
            get { return _isCommercialUse; }
        }
    }
}
