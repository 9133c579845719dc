/*
 * Builds Request XML for the login, logout, validation, service-info, API-key and rank-SMS calls,
 * and reads the Result XML of each reply. Every Make method passes alternating attribute names and
 * values to Request, which turns them into attributes of a single Request element and returns the
 * text escaped for a form field. Every Parser method reads Code and Message through Parser_Result.
 * Only when the code is 0 does it read further reply attributes into its ref parameters, so on any
 * other code those keep their previous values. Each parser parses the string again, and malformed
 * XML throws from XElement.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Comm.Interface
{
    /// <summary>
    /// Makes each call's Request XML, escaped for a form field, and reads the Result XML of its reply.
    /// </summary>
    public class XmlManager
    {
        /// <summary>
        /// The escaping keeps the password intact: "pa+ss&amp;1" becomes the attribute
        /// pa+ss&amp;amp;1, which is escaped to pa%2Bss%26amp%3B1, so a '+' is never read back as a
        /// space.
        /// </summary>
        public string Make_UserLogin(string strUserID, string strUserPW, string strAppCode)
        {
            return Request(null, "UserID", strUserID, "UserPW", strUserPW, "AppCode", strAppCode);
        }

        public string Make_UserLogout(string strAuthKey, string strUserID, string strAppCode)
        {
            return Request(null, "AuthKey", strAuthKey, "UserID", strUserID, "AppCode", strAppCode);
        }

        public string MakeXML_ValidationInfo(string strAuthKey, string strUserID, string strProductCode, string strAppCode)
        {
            return Request(null, "AuthKey", strAuthKey, "UserID", strUserID, "ProductCode", strProductCode, "AppCode", strAppCode);
        }

        /// <summary>
        /// Sends the same request as validation; the two calls differ only in how their replies are
        /// parsed.
        /// </summary>
        public string MakeXML_ServiceInfo(string strAuthKey, string strUserID, string strProductCode, string strAppCode)
        {
            return MakeXML_ValidationInfo(strAuthKey, strUserID, strProductCode, strAppCode);
        }

        public string MakeXML_OpenAPIkeyInfo(string strAuthKey, int nAPIType)
        {
            return Request(null, "AuthKey", strAuthKey, "APIType", nAPIType.ToString());
        }

        /// <summary>
        /// RankList is only read here. Each entry becomes a Rank child element with Rank, Name and
        /// Score attributes. A null list throws from Select, and a null strName throws when its
        /// XAttribute is built.
        /// </summary>
        public string MakeXML_RankSMS(string strAuthKey, string strUserID, string strProductCode, string strAppCode, string strPhoneNumber, ref List<Item.RankData> RankList)
        {
            return Request(RankList.Select(rank => new XElement("Rank", new XAttribute("Rank", rank.nRank), new XAttribute("Name", rank.strName), new XAttribute("Score", rank.nScore))),
                "AuthKey", strAuthKey, "UserID", strUserID, "ProductCode", strProductCode, "AppCode", strAppCode, "PhoneNumber", strPhoneNumber);
        }

        /// <summary>
        /// A missing Message gives null, but a missing Code attribute makes the int cast throw.
        /// </summary>
        public int Parser_Result(string strXML, ref string strMsg)
        {
            XElement xResult = XElement.Parse(strXML);
            strMsg = (string)xResult.Attribute("Message");
            return (int)xResult.Attribute("Code");
        }

        /// <summary>
        /// Success depends only on a non-empty AuthKey attribute; Code and strMsg are ignored. On
        /// failure strAuthKey keeps its old value.
        /// </summary>
        public bool Parser_LoginData(string strXML, ref string strMsg, ref string strAuthKey)
        {
            string strKey = (string)XElement.Parse(strXML).Attribute("AuthKey");
            if (string.IsNullOrEmpty(strKey))
            {
                return false;
            }
            strAuthKey = strKey;
            return true;
        }

        public int Parser_ServiceInfo(string strXML, ref string strMsg, ref string strEndDate, ref int nProductLevel, ref bool bIsFree)
        {
            int nCode = Parser_Result(strXML, ref strMsg);
            if (nCode == 0)
            {
                XElement xResult = XElement.Parse(strXML);
                strEndDate = (string)xResult.Attribute("EndDate");
                // A missing ProductLevel or IsFree attribute throws. EndDate is simply null when
                // it is absent.
                nProductLevel = (int)xResult.Attribute("ProductLevel");
                bIsFree = (bool)xResult.Attribute("IsFree");
            }
            return nCode;
        }

        public int Parser_OpenAPIKeyInfo(string strXML, ref string strMsg, ref string strAPIKey, ref string strAPIAuthKey, ref string strCustomerID)
        {
            // Throwaway locals let this overload share the full parser while returning only three
            // values.
            string strNormalApiKey = null, strNormalApiSecret = null;
            return Parser_OpenAPIKeyAllInfo(strXML, ref strMsg, ref strAPIKey, ref strAPIAuthKey, ref strCustomerID, ref strNormalApiKey, ref strNormalApiSecret);
        }

        public int Parser_OpenAPIKeyAllInfo(string strXML, ref string strMsg, ref string strAPIKey, ref string strAPIAuthKey, ref string strCustomerID, ref string strNormalApiKey, ref string strNormalApiSecret)
        {
            int nCode = Parser_Result(strXML, ref strMsg);
            if (nCode == 0)
            {
                XElement xResult = XElement.Parse(strXML);
                strAPIKey = (string)xResult.Attribute("APIKey");
                strAPIAuthKey = (string)xResult.Attribute("APIAuthKey");
                strCustomerID = (string)xResult.Attribute("CustomerID");
                strNormalApiKey = (string)xResult.Attribute("NormalApiKey");
                strNormalApiSecret = (string)xResult.Attribute("NormalApiSecret");
            }
            return nCode;
        }

        public int Parser_SendRankSMS(string strXML, ref string strMsg)
        {
            return Parser_Result(strXML, ref strMsg);
        }

        /// <summary>
        /// arrNameValue must alternate name and value. An odd length throws on i + 1, and a null
        /// value makes SetAttributeValue leave that attribute out. With null Ranks, the Request
        /// element has no children.
        /// </summary>
        private static string Request(IEnumerable<XElement> Ranks, params string[] arrNameValue)
        {
            XElement xRequest = new XElement("Request", Ranks);
            for (int i = 0; i < arrNameValue.Length; i += 2)
            {
                xRequest.SetAttributeValue(arrNameValue[i], arrNameValue[i + 1]);
            }
            // DisableFormatting keeps the XML on one line before it is escaped.
            return Uri.EscapeDataString(xRequest.ToString(SaveOptions.DisableFormatting));
        }
    }
}
