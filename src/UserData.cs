/*
 * Holds the auth key and service details that login and service-info replies fill in.
 */
namespace Comm.Interface
{
    public class UserData
    {
        public string strAuthKey;
        public string strServiceEnddate;
        public int productLevel;
        public bool isFree;
    }
}
