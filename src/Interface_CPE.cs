/*
 * Wraps a remote service for user sessions, service status, API keys and rank SMS messages. Each
 * method builds request XML with the shared XmlManager and sends it as a "param=" form body
 * through WebAgent.GetPostData. It then hands the raw reply text to a matching XmlManager parser
 * and returns that parser's status code. Login stores an auth key in User.strAuthKey. The other
 * methods, except Logout, take an strAuthKey argument and pass it into their request XML along
 * with the user, product and app codes.
 */
using System.Collections.Generic;




using System.Windows.Forms;





namespace Comm.Interface
{
    /// <summary>
    /// Each method posts one XML request to a path under Base.strCalderen_Url. It returns -1 when
    /// the post fails, otherwise the status code from the parser.
    /// </summary>
    public class Interface_CPE
    {

        /// <summary>
        /// One builder and parser shared by every method. Request XML and reply parsing both go
        /// through it, so a change to its formats affects all endpoints at once.
        /// </summary>
        XmlManager xmlManager = new XmlManager();

        public Interface_CPE()
        {

        }

        /// <summary>
        /// Returns the status from Parser_Result, or -1 if the post fails or the auth key cannot be
        /// read from a reply whose status was 0. User.strAuthKey is only written on that success
        /// path.
        /// </summary>
        public int Login(string strUserID, string strUserPW, int nAppCode, ref UserData User,ref string strMsg)
        {
            int nRet = 0;

            string strAPIUrl = Base.strCalderen_Url + "Service/User/LogIn.asmx/Login";

            string strXML = string.Format("param={0}", xmlManager.Make_UserLogin(strUserID, strUserPW, nAppCode.ToString()));

            string strReturnResult = "";



            // WebAgent fills strMsg on failure, so the caller's message can come from the
            // transport rather than from the server reply.
            if (WebAgent.GetPostData(strAPIUrl, strXML, ref strReturnResult, ref strMsg) == false)
            {
                nRet = -1;
                return nRet;
            }

            nRet = xmlManager.Parser_Result(strReturnResult, ref strMsg);
            // The same reply text is parsed a second time to get the key. A status of 0 with an
            // unreadable key still turns into -1, so callers never see success without a key.
            if ( nRet == 0 )
            {
                if (xmlManager.Parser_LoginData(strReturnResult, ref strMsg, ref User.strAuthKey) == false)
                {
                    nRet = -1;
                }
            }


           
            return nRet;

        }

        /// <summary>
        /// There is no message parameter, so the local strMsg soaks up transport and parser
        /// messages and only the status code reaches the caller.
        /// </summary>
        public int Logout(string strAuthKey, string strUserID, int nAppCode)
        {
            string strAPIUrl = Base.strCalderen_Url + "Service/User/UserLogOut.asmx/UserLogout";

            string strXML = string.Format("param={0}", xmlManager.Make_UserLogout(strAuthKey, strUserID, nAppCode.ToString()));
            string strReturnResult = "";
            string strMsg = "";

            if (WebAgent.GetPostData(strAPIUrl, strXML, ref strReturnResult, ref strMsg) == false)
            {
                return -1;
            }

            return xmlManager.Parser_Result(strReturnResult, ref strMsg);
        }

        public int GetValidation(string strAuthKey, string strUserID, int nProductCode, int nAppCode, ref string strMsg)
        {
            string strAPIUrl = Base.strCalderen_Url + "Service/User/UserValidationInfo.asmx/GetUserValidationCheck";

            string strXML = string.Format("param={0}", xmlManager.MakeXML_ValidationInfo(strAuthKey, strUserID, nProductCode.ToString(), nAppCode.ToString()));
            string strReturnResult = "";

            if (WebAgent.GetPostData(strAPIUrl, strXML, ref strReturnResult, ref strMsg) == false)
            {
                return -1;
            }

            return xmlManager.Parser_Result(strReturnResult, ref strMsg);
        }

        /// <summary>
        /// The result comes from Parser_ServiceInfo rather than Parser_Result. That parser also
        /// fills User.strServiceEnddate, User.productLevel and User.isFree from the reply.
        /// </summary>
        public int GetServiceInfo(string strAuthKey, string strUserID, int nProductCode, int nAppCode, ref UserData User, ref string strMsg)
        {
            string strAPIUrl = Base.strCalderen_Url + "Service/User/GetEndService.asmx/GetEndservice";

            string strXML = string.Format("param={0}", xmlManager.MakeXML_ServiceInfo(strAuthKey, strUserID, nProductCode.ToString(), nAppCode.ToString()));
            string strReturnResult = "";

            if (WebAgent.GetPostData(strAPIUrl, strXML, ref strReturnResult, ref strMsg) == false)
            {
                return -1;
            }

            return xmlManager.Parser_ServiceInfo(strReturnResult, ref strMsg, ref User.strServiceEnddate, ref User.productLevel, ref User.isFree);
        }

        /// <summary>
        /// nOpenAPIType goes into the request XML, and the reply supplies the API key, API auth key
        /// and customer ID.
        /// </summary>
        public int GetOpenAPIInfo(string strAuthKey, int nOpenAPIType, ref string strMsg, ref string strAPIKey, ref string strAPIAuthKey, ref string strCustomerID)
        {
            string strAPIUrl = Base.strCalderen_Url + "Service/Common/getCPEApiInfo.asmx/GetAPIInfo";

            string strXML = string.Format("param={0}", xmlManager.MakeXML_OpenAPIkeyInfo(strAuthKey, nOpenAPIType));
            string strReturnResult = "";

            if (WebAgent.GetPostData(strAPIUrl, strXML, ref strReturnResult, ref strMsg) == false)
            {
                return -1;
            }

            return xmlManager.Parser_OpenAPIKeyInfo(strReturnResult, ref strMsg, ref strAPIKey, ref strAPIAuthKey, ref strCustomerID);
        }

        /// <summary>
        /// Posts to the same endpoint as GetOpenAPIInfo with the type fixed at 0. It parses with
        /// the all-info parser, which also yields the normal API key and secret.
        /// </summary>
        public int GetOpenAPIAllInfo(string strAuthKey, ref string strMsg, ref string strAPIKey, ref string strAPIAuthKey, ref string strCustomerID, ref string strNormalApiKey, ref string strNormalApiSecret)
        {
            string strAPIUrl = Base.strCalderen_Url + "Service/Common/getCPEApiInfo.asmx/GetAPIInfo";

            string strXML = string.Format("param={0}", xmlManager.MakeXML_OpenAPIkeyInfo(strAuthKey, 0));
            string strReturnResult = "";

            if (WebAgent.GetPostData(strAPIUrl, strXML, ref strReturnResult, ref strMsg) == false)
            {
                return -1;
            }

            return xmlManager.Parser_OpenAPIKeyAllInfo(strReturnResult, ref strMsg, ref strAPIKey, ref strAPIAuthKey, ref strCustomerID, ref strNormalApiKey, ref strNormalApiSecret);
        }

        /// <summary>
        /// strPhoneNumber and RankList are built into the request XML together with the user and
        /// product codes. The reply is read by Parser_SendRankSMS for its status and message.
        /// </summary>
        public int SenRankSMS(string strAuthKey, string strUserID, int nProductCode, int nAppCode, string strPhoneNumber, ref List<Item.RankData> RankList, ref string strMsg)
        {
            string strAPIUrl = Base.strCalderen_Url + "Service/User/MessageAPIHandler.asmx/SendRankSMS";

            string strXML = string.Format("param={0}", xmlManager.MakeXML_RankSMS(strAuthKey, strUserID, nProductCode.ToString(), nAppCode.ToString(), strPhoneNumber, ref RankList));
            string strReturnResult = "";

            if (WebAgent.GetPostData(strAPIUrl, strXML, ref strReturnResult, ref strMsg) == false)
            {
                return -1;
            }

            return xmlManager.Parser_SendRankSMS(strReturnResult, ref strMsg);
        }
    }
}
