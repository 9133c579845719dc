using System.Net;
using System.Text;

namespace Comm.Interface
{
    /// <summary>
    /// Posts a UTF-8 form body; on failure returns false with the error in strMsg.
    /// </summary>
    public static class WebAgent
    {
        public static bool GetPostData(string strUrl, string strPostData, ref string strResult, ref string strMsg)
        {
            try
            {
                WebClient webClient = new WebClient { Encoding = Encoding.UTF8 };
                webClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                strResult = webClient.UploadString(strUrl, strPostData);
                return true;
            }
            catch (WebException ex)
            {
                strMsg = ex.Message;
                return false;
            }
        }
    }
}
