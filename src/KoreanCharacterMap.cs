/*
 * Declares part of a class holding one static dictionary from characters to characters.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Comm.Interface
{
    public partial class KoreanCharacterMap
    {
        #region - ( Dictionary ) ksc5601 Variable -
        /// <summary>
        /// Static, so all instances share one map, which stays null until assigned.
        /// </summary>
        private static Dictionary<char, char> characterMap;
        #endregion
    }
}
