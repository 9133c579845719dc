/*
 * Plain data holders for rank entries sent in a rank SMS request.
 */
namespace Comm.Interface.Item
{
    public class RankData
    {
        public int nRank;
        public string strName;
        public int nScore;
    }
}
