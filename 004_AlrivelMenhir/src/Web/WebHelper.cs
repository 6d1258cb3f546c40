/*
 * Probes an address with one WebRequest and reports whether it answered successfully: HTTP needs
 * status 200, FTP needs FileActionOK or CommandOK, and any other response type counts as alive.
 */
using System.Net;

namespace Alrivel.Menhir.Web
{
  public static class WebHelper
  {
    public static bool AddressIsAlive(string address)
    {
      try
      {
        WebRequest request = WebRequest.Create(address);
        using (WebResponse response = request.GetResponse())
        {
          if (response is HttpWebResponse)
          {
            return ((HttpWebResponse)response).StatusCode == HttpStatusCode.OK;
          }
          else
          {
            if (response is FtpWebResponse)
            {
              FtpWebResponse ftpResponse = (FtpWebResponse)response;
              return (ftpResponse.StatusCode == FtpStatusCode.FileActionOK ||
                ftpResponse.StatusCode == FtpStatusCode.CommandOK);
            }
            else
            {
              return true;
            }
          }
        }
      }
      catch (WebException)
      {
      }
      // A WebException, including the one thrown for HTTP error statuses, ends here as false.
      return false;
    }
  }
}
