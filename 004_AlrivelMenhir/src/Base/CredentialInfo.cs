namespace Alrivel.Menhir.Base
{
    /// <summary>
    /// A user name split into user and domain: "DOMAIN\user" or "user@domain"; a plain name has
    /// no domain.
    /// </summary>
    public class CredentialInfo
    {
        public string User { get; private set; }

        public string Domain { get; private set; }

        public static CredentialInfo Parse(string value)
        {
            value = value ?? string.Empty;
            int index = value.IndexOf('\\');
            if (index >= 0)
            {
                return new CredentialInfo { Domain = value.Substring(0, index), User = value.Substring(index + 1) };
            }
            index = value.LastIndexOf('@');
            if (index >= 0)
            {
                return new CredentialInfo { User = value.Substring(0, index), Domain = value.Substring(index + 1) };
            }
            return new CredentialInfo { User = value };
        }
    }
}
