namespace Comm.Interface
{
    /// <summary>
    /// The web service's root, ending in '/'; every call appends its path.
    /// </summary>
    public static class Base
    {
        public static string strCalderen_Url = "http://127.0.0.1:8400/";
    }
}
